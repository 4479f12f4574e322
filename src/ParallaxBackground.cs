using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world's background layers. Each layer moves from the place recorded by InitOriginalPositions
/// by the camera's offset from InitialReferencePosition, times that layer's own factor.
/// </summary>
public class ParallaxBackground : MonoBehaviour
{
	[SerializeField]
	private List<Transform> layers;
	[SerializeField]
	private List<float> factors;

	private List<Vector3> originalPositions;

	public Vector3 InitialReferencePosition { get; set; }

	public void InitOriginalPositions()
	{
		originalPositions = new List<Vector3>();

		foreach (Transform layer in layers)
		{
			originalPositions.Add(layer.position);
		}
	}

	public void UpdatePosition(Vector3 cameraPosition)
	{
		Vector3 offset = cameraPosition - InitialReferencePosition;

		for (int i = 0; i < layers.Count; i++)
		{
			layers[i].position = originalPositions[i] + new Vector3(offset.x * factors[i], offset.y * factors[i], 0);
		}
	}
}
