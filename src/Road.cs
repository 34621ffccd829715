/*
 * Stores a road piece's length as an inspector value.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
	public float length;
}
