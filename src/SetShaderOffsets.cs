/*
 * Pushes GameManager's curve amount into the material's _QOffset vector on Start.
 */
using UnityEngine;

public class SetShaderOffsets : MonoBehaviour {

	void Start () {
		// Uses sharedMaterial, so every renderer using this material gets the value.
		GetComponent<Renderer>().sharedMaterial.SetVector("_QOffset", GameManager.instance.platformCurveAmount);
	}
}
