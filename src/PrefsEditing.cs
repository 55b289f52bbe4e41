/*
 * Counts open editing scopes and calls PlayerPrefs.Save only when none remain, so nested using
 * blocks save once, when the outermost one closes.
 */
using UnityEngine;
using System;

public class PrefsEditing : IDisposable
{
    public PrefsEditing()
    {
        SavingPropsInProgress++;
    }

    static int SavingPropsInProgress = 0;

    public void Dispose()
    {
        SavingPropsInProgress--;
        SaveChanges();
    }
				
    public static void SaveChanges()
    {
        if (SavingPropsInProgress <= 0)
        {
            SavingPropsInProgress = 0;
            PlayerPrefs.Save();
        }
    }
}
