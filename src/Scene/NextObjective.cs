using UnityEngine;

public class NextObjective : MonoBehaviour {

	public string nextObjective = string.Empty;
	public float height = 4f;

	// the marker stands over the object the players go to next, while it is named and found
	void Update () {
		GameObject objective = GameObject.Find(nextObjective);
		GetComponent<Renderer>().enabled = objective != null;
		if (objective != null) {
			transform.position = objective.transform.position + Vector3.up * height;
		}
	}
}
