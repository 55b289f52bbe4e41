using UnityEngine;

// signifies that a MonoBehaviour requires the specified component 
// any time the script is added to a object Unity will add an instance of the required component automatically
[RequireComponent(typeof(Camera)),ExecuteInEditMode]
public class Flash : MonoBehaviour {

    Material material;
    [Range(0,1)]public float FlashValue = 1;

    void Awake()
    {
        // The "Hidden/Flash" shader must be included in the build for Shader.Find to find it at
        // runtime.
        material = new Material(Shader.Find("Hidden/Flash"));
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // A value of 0 passes the image through unchanged and skips the material.
        if (FlashValue == 0)
        {
            Graphics.Blit(source, destination);
            return;
        }
        Debug.Log("que?");
        material.SetFloat("_FlashIntensity", FlashValue);

        Graphics.Blit(source, destination, material);
    }
}
