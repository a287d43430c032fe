/*
 * Tag strings shared by the spawning, slicing and cleanup code to recognise objects.
 */
using UnityEngine;

public static class IdentifierTags {
	public static string AlreadySliced = "AlreadySliced";
	public static string SpawnedObject = "SpawnedObject";

	public static string Player = "Player";
}
