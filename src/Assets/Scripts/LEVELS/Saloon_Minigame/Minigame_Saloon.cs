/*
 * Runs a saloon brawl minigame on top of Minigame: attack inputs from either player count as
 * slaps, and every fourth slap throws an enemy out of one of the window objects in finestre.
 * Enemies are taken from the front of the enemies list one at a time. Once that list is empty, the
 * next throw spawns five copies of enemyPrefab, throws them all and ends the minigame. Meanwhile a
 * self-rescheduling RandomTalk shows random speech bubbles at the windows, and the final throw
 * cancels every pending Invoke on this component, which stops that loop.
 */
using UnityEngine;
using System.Collections.Generic;

public class Minigame_Saloon : Minigame {
    public GameObject[] finestre;
    public List<Character> enemies;
    public Character enemyPrefab;
    /// <summary>
    /// Slap count since the last throw; reset to 0 after each throw.
    /// </summary>
    private int pugnoCounter = 0;
    AttackDefinition fakeAttackDef;
    HitEventArgs fakeAttack;
    Character defenestratedEnemy;
    Character[] defenestratedEnemies;


    private string[] enemyPhrases = new string[] {
        "Alla prima\noccasione lo\nsistemero'\nper sempre",
        "Quel figlio\ndi una\nvecchia...",
        "E' piu' veloce\ndi un serpente",
        "Andiamocene!",
        "Ti prudono\nle mani?",
        "Paura di te?",
        "Noi siamo in sette\n e nella tua pistola\nci sono solo\nsei colpi."
            };

    private string[] budPhrases = new string[] {
        "Che sta\nsuccedendo qui?",
        "Questo e'\ngrave...",
        "Ora come la\nmettiamo ragazzi.",
        "Chiudi la porta.\nA chiave!",
        "Dammi una mano\nmi sono svegliato\nadesso"
            };

    private string[] terencePhrases = new string[] {
        "Non provarci!",
        "Il tuo stupido\namico ha ragione...\nnon ci provare",
        "Che cos'hai\ndetto di mia\nmadre?",
        "Ti ho fatto\nuna domanda...",
        "Su', non aver\npaura",
        "Te li fai\nda solo?"
            };

    int r1, r2;
    
    public override void Init () {
        fakeAttackDef = new AttackDefinition();
        fakeAttackDef.damage = 2000;
        fakeAttack = new HitEventArgs(fakeAttackDef, HitResult.HIT);
        // Starts the chatter loop after 0, 1 or 2 seconds, since the integer Random.Range excludes
        // its upper bound.
        Invoke("RandomTalk", Random.Range(0,3));
    }

    public override void BudInputEvent(InputEvent e) {
        if(e.type == InputEventType.Attack) {
            Debug.Log(e.type);
            Schiaffo();
        }
        // Checked on every input event, but only attacks raise the counter, so the throw fires on
        // the attack that brings it to 4.
        if (pugnoCounter > 3) {
            EnemyDefenestration();
            pugnoCounter = 0;
        }
    }
    
    public override void TerenceInputEvent(InputEvent e) {
        if (e.type == InputEventType.Attack)
        {
            Debug.Log(e.type);
            Schiaffo();
        }
        if (pugnoCounter > 3) {
            EnemyDefenestration();
            pugnoCounter = 0;
        }
    }

    void Schiaffo() {
        AudioManager.PlaySfx("schiaffo0" + Random.Range(0, 3) + "_t");
        pugnoCounter++;
    }

    protected override void MinigameUpdate() {
    }

    void EnemyDefenestration() {
        if (enemies.Count == 0)
        {
            // Five enemies are instantiated from the prefab, each placed at a randomly chosen
            // window; Defenestrali knocks them out through Invoke, while EndMinigame runs right
            // away in this same call.
            defenestratedEnemies = new Character[5];
            for (int i = 0; i < 5; i++)
            {
                defenestratedEnemies[i] = Instantiate(enemyPrefab);
                defenestratedEnemies[i].gameObject.SetActive(true);
                defenestratedEnemies[i].transform.position = finestre[Random.Range(0, finestre.Length)].transform.position;
            }
            Invoke("Defenestrali", 0.01f);

            EndMinigame();
        }
        else
        {
            // The front enemy is activated and moved to a random window now; Defenestra knocks it
            // out and removes it from the list 0.01 s later.
            defenestratedEnemy = enemies[0];
            defenestratedEnemy.gameObject.SetActive(true);
            defenestratedEnemy.transform.position = finestre[Random.Range(0, finestre.Length)].transform.position;
            Invoke("Defenestra", 0.01f);
        }
    }

    void RandomTalk() {
        // r1 (0 to 2) picks whose lines are spoken, r2 (0 or 1) picks which of the first two
        // windows shows the bubble, so finestre needs at least two entries.
        r1 = Random.Range(0,3);
        r2 = Random.Range(0,2);
        if (r1 == 0)
        {
            Dialogueview.Instance.Speech(finestre[r2], budPhrases[Random.Range(0, budPhrases.Length)], 0);
        }
        else if (r1 == 1)
        {
            Dialogueview.Instance.Speech(finestre[r2], terencePhrases[Random.Range(0, terencePhrases.Length)], 0);
        }
        else
        {
            Dialogueview.Instance.Speech(finestre[r2], enemyPhrases[Random.Range(0, enemyPhrases.Length)], 0);
        }
        // Reschedules itself 0 to 2 s later, until CancelInvoke in Defenestrali stops it.
        Invoke("RandomTalk", Random.Range(0, 3));

    }

    void Defenestra() {
        // Puts the character in KO, plays Grabbed, drops it through its ItemCharacter with a
        // random vector from inside the unit sphere, then removes it from the front of enemies.
        defenestratedEnemy.stateMachine.SetState(CharacterStateType.KO);
        defenestratedEnemy.view.PlayAnimation("Grabbed", true);
        defenestratedEnemy.GetComponent<ItemCharacter>().Drop(Random.insideUnitSphere);
        enemies.RemoveAt(0);
    }
    void Defenestrali()
    {
        for (int i = 0; i < 5; i++)
        {
            defenestratedEnemies[i].stateMachine.SetState(CharacterStateType.KO);
            defenestratedEnemies[i].view.PlayAnimation("Grabbed", true);
            defenestratedEnemies[i].GetComponent<ItemCharacter>().Drop(Random.insideUnitSphere);
        }
        // Cancels every pending Invoke on this component, including the RandomTalk loop.
        CancelInvoke();
    }
}
