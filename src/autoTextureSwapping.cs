/*
 * Cycles the renderer's main texture through the array, one texture per changeInterval seconds,
 * starting at a random index so that copies run out of step.
 */
using UnityEngine;

public class autoTextureSwapping : MonoBehaviour
{
    public Texture[] materials;

	public float changeInterval = 0.33f;
    private int indexOffset = 0;

    private void Start()
    {
        indexOffset = Random.Range(0,materials.Length);
    }

	void Update()
    {
		// With 3 textures, offset 1 and interval 0.33, at time 1.0 this gives 1 + 3.03 = 4.03,
		// which wraps to 1.03 and selects texture 1.
		float index = indexOffset + Time.time / (changeInterval);
		index = index % materials.Length;
		
		renderer.material.mainTexture = materials[(int) index];
	}

}
