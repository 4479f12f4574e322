/*
 * Computes three points at length from the origin, spaced 120 degrees apart around the world up
 * axis and starting from the object's forward direction. It then draws debug lines from the object
 * to each point and between the points, forming a triangle.
 */
using UnityEngine;

public class CalCool : MonoBehaviour { 


	[SerializeField] private float length;
	[SerializeField] private Vector3 pointA;
	[SerializeField] private Vector3 pointB;
	[SerializeField] private Vector3 pointC;
	void Start(){
	


		Vector3 vecA = transform.forward * length;

		// Rotating by ±120 degrees gives the other two corners; e.g. forward (0,0,1) and length 2
		// give A (0,0,2), B about (1.73,0,-1) and C about (-1.73,0,-1).
		Vector3 vecB = Quaternion.AngleAxis (120, Vector3.up) * vecA;

		Vector3 vecC = Quaternion.AngleAxis (-120, Vector3.up) * vecA;

		pointA = vecA;
		pointB = vecB;
		pointC = vecC;

	}

	void Update () 
	{

		Debug.DrawLine (transform.localPosition, pointA, Color.cyan);
		Debug.DrawLine (transform.localPosition, pointB, Color.red);
		Debug.DrawLine (transform.localPosition, pointC, Color.green);
		Debug.DrawLine (pointA, pointC, Color.yellow);
		Debug.DrawLine (pointA, pointB, Color.yellow);
		Debug.DrawLine (pointB, pointC, Color.yellow);

		
	}
	
}
