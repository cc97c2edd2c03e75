/*
 * Runs a boss fight in which bombs drop onto the good-faction players at random intervals of 0 to
 * 3 seconds, each spawned 10 units above a randomly picked player, while the boss's
 * RandomItemSpawner and the camera zoom-out are on. Update watches the boss's health. The first
 * time it reaches 0, the bomb loop stops, the camera and spawner are restored, and the
 * SceneTrigger on the object named BackToTheFuture is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossDynamiteFight : MonoBehaviour {

    public GameObject bomb;
    public Character boss;

    protected List<Character> playerList;
    private bool bossIsFighting = true;
    private Vector3 bombSpawnPos;
    
    void Start () {
        playerList = Game.instance.GetAllCharactersByFaction(Game.FACTIONS.GOOD);
        PixelPerfectCamera.zoomOut = true;
        boss.GetComponent<RandomItemSpawner>().enabled = true;
        StartCoroutine(Bomberman());
    }
	
	void Update () {
        // bossIsFighting is cleared by BossDefeated, so this runs once.
        if (bossIsFighting && boss.stats.health <= 0) {
            BossDefeated();
        }
	}

    IEnumerator Bomberman() {
        while(bossIsFighting)
        {
            ThrowBomb();
            yield return new WaitForSeconds(Random.Range(0f, 3f));
        }
    }

    void ThrowBomb() {
        bombSpawnPos = playerList[Random.Range(0, playerList.Count)].transform.position; // piazza la bomba sotto a uno dei players presenti scelto random
        bombSpawnPos.y += 10;
        Instantiate(bomb, bombSpawnPos, Quaternion.identity);
    }

    void BossDefeated() {
        bossIsFighting = false;
        PixelPerfectCamera.zoomOut = false;
        boss.GetComponent<RandomItemSpawner>().enabled = false;
        GameObject.Find("BackToTheFuture").GetComponent<SceneTrigger>().enable = true;
    }
}
