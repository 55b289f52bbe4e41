/*
 * Floating text that rises at moveSpeed units per second and fades linearly to transparent over
 * fadeTime seconds. It then deactivates itself and its first child and sends OnSpawnDie to its
 * parent.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = System.Object;

[RequireComponent(typeof(TextMesh))]
public class TextSpawn:SpawnInstance
{
    private TextMesh mesh;
    public float fadeTime = 2f;
	public float moveSpeed = 50f;
	private float elapsedTime = 0f;
	public void Awake()
	{
	    mesh = GetComponent<TextMesh>();
	}

    public void Reset()
    {
        elapsedTime = 0f;
    }
	public void Update()
	{
		float dt = Time.deltaTime;
		elapsedTime += dt;
		if(elapsedTime >= fadeTime){
			gameObject.SetActive(false);
			
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			transform.parent.SendMessage("OnSpawnDie", gameObject);
		} else {
			transform.position+=new Vector3(0f,moveSpeed*dt,0f);
			
			// With fadeTime 2, the alpha is 0.75 at 0.5 s and 0.5 at 1 s.
			mesh.color = new Color(mesh.color.r,mesh.color.g,mesh.color.b,Mathf.Max(0f,1f-(elapsedTime/fadeTime)));
		}
	}
}
