/*
 * A tenth of a second after Start, sets every MeshRenderer found to cast and receive shadows.
 * Names containing "chunk" in any case take a separate branch that ends with the same settings.
 */
using UnityEngine;

public class SceneShadowOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
        this.Invoke("Init",0.1f);
	}
    void Init()
    {
        // FindObjectsOfType returns only renderers on active objects, so inactive ones and those
        // created later keep their own settings.
        MeshRenderer[] meshs = FindObjectsOfType<MeshRenderer>();
        for (int i = 0; i < meshs.Length; i++)
        {
            meshs[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            if (meshs[i].gameObject.name.ToLower().Contains("chunk"))
            {
                meshs[i].receiveShadows = true;
                continue;
            }
            else
            {
                meshs[i].receiveShadows = true;
                meshs[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
                
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
