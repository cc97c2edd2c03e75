/*
 * A component holding only one public flag, alreadyActive, which starts false.
 */
using UnityEngine;

public class CameraEdgeConstraints : MonoBehaviour {

	public bool alreadyActive = false;
}
