/*
 * A level's start and finish points and its locked flag.
 */
using UnityEngine;

[System.Serializable]
public class OneLevel {

	public Transform StartPlayerPoint;

	public Transform FinishPlayerPoint;

	public bool IsBlocked;
}
