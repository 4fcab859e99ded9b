/*
 * Serializable position and rotation pair with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class c_train_info {
	public Vector3 pos;
	public Quaternion rot;

}
