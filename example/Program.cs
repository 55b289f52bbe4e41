using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// dotnet run --project example -- [--data DIR] [--offline] [--no-signin] [--lang NAME] &lt; commands.txt
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Relative to the working directory unless --data is given.
            string data = System.IO.Path.Combine(Environment.CurrentDirectory, "data");
            bool offline = false;
            bool noSignIn = false;
            SystemLanguage language = SystemLanguage.English;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data":
                        data = args[++i];
                        break;
                    case "--offline":
                        offline = true;
                        break;
                    case "--no-signin":
                        noSignIn = true;
                        break;
                    case "--lang":
                        // Case is ignored, so "french" matches French; a name not in
                        // SystemLanguage throws.
                        language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i], true);
                        break;
                    default:
                        Console.Error.WriteLine("usage: Example [--data DIR] [--offline] [--no-signin] [--lang NAME] < commands");
                        // Any unknown argument stops before Host.Start and exits with 2.
                        return 2;
                }
            }

            Host.Start(data, offline, noSignIn, language);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // False ends reading early; Quit runs either way, as it does at end of input.
                if (!Host.Execute(line))
                {
                    break;
                }
            }
            Host.Quit();
            return 0;
        }
    }
}
