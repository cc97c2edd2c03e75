using UnityEngine;

public class RandomItemSpawner : MonoBehaviour {

	public Item[] items;
	public float spawnInterval = 4f;

	float _timer;

	// while enabled, drops one of its items, picked at random, every few seconds
	void Update () {
		_timer += Time.deltaTime;
		if (_timer < spawnInterval) {
			return;
		}
		_timer = 0;

		Item item = (Item)Instantiate(items[Random.Range(0, items.Length)], transform.position + Vector3.up * 2, Quaternion.identity);
		item.Drop();
	}
}
