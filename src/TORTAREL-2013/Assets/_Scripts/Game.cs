using UnityEngine;
using System.Collections.Generic;

// Esta classe é uma superclasse do jogo, contendo dados pertinentes ao jogo em si e não a uma fase específica
public class Game : MonoBehaviour {
    private static Game _instance;

    private List<Character> _characters = new List<Character>();
    private Dictionary<FACTIONS, List<Character>> _charactersByFaction = new Dictionary<FACTIONS, List<Character>>();

	public enum FACTIONS{
		GOOD, EVIL, NEUTRAL
	}

	public enum INPUTTYPE{
		KEYBOARD1, KEYBOARD2, GAMEPAD1, GAMEPAD2, CPU
	}

	public INPUTTYPE player1InputType;
	public INPUTTYPE player2InputType = INPUTTYPE.CPU;

	private bool	_somethingIsChanged = false;
	private GUICamera guicamera;
	private bool	_paused = false;

	// _INSTANCE: para usar o singleton e pegar os personagens na cena
	public static Game instance{
		get{
			// se a variavel que guarda o singleton esta vazia, é porque ainda não foi instanciado um elemento no singleton, por isso cria-se um
			if(_instance == null){
				GameObject go = new GameObject("_GAME");
				_instance = go.AddComponent<Game>();
				_instance.UpdateCharacterLists();
			}

			return _instance;
		}
	}

    public List<Character> GetAllCharacters()
    {
        return _characters;
    }

    public List<Character> GetAllCharactersByFaction(FACTIONS faction)
    {
        // All three factions are keys only after UpdateCharacterLists has run.
        return _charactersByFaction[faction];
    }

    public void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

	public void Update(){
		// Lists are rebuilt at most once per frame, here, after SomethingIsChanged.
		if(_somethingIsChanged){
			UpdateCharacterLists();
		}
		
		_somethingIsChanged = false;

		UpdatePause();
	}

	// este metodo pode ser usado quando algo da cena é alterado, podemos chamar esse metodo pro singleton atualizar as listas de personagens
	public void SomethingIsChanged(){
		_somethingIsChanged = true;
	}


	// este metodo atualiza as listas de personagens, dividindo eles de acordo com o seu lado/facção na batalha ==> pode ser bom pra saber se tem alguém pra atacar na area de ação do player, por exemplo
	public void UpdateCharacterLists(){
        // New lists, not cleared ones, so lists handed out earlier keep their old contents.
        _characters = new List<Character>();
        _charactersByFaction[FACTIONS.GOOD] = new List<Character>();
        _charactersByFaction[FACTIONS.EVIL] = new List<Character>();
        _charactersByFaction[FACTIONS.NEUTRAL] = new List<Character>();


        Character[] chars = FindObjectsOfType<Character>();
		foreach(Character c in chars){
            _characters.Add(c);
            // Every Character needs stats with one of the three factions.
            _charactersByFaction[c.stats.faction].Add(c);
		}
	}

    public void NewGame()
    {
        UpdateCharacterLists();

        List<Character> goodGuys = GetAllCharactersByFaction(FACTIONS.GOOD);

        foreach (Character goodGuy in goodGuys)
        {
            // Only these tags get a controller change; other good characters keep theirs.
            if (goodGuy.gameObject.tag == "PLAYER1")
            {
                SetCharacterInputManager(goodGuy, player1InputType);
            }

            if (goodGuy.gameObject.tag == "PLAYER2")
            {
                SetCharacterInputManager(goodGuy, player2InputType);
            }
        }
    }


    void SetCharacterInputManager(Character character, INPUTTYPE controllerType)
    {
        // For player types the controller is changed before the input manager.
        switch (controllerType)
        {
            case INPUTTYPE.CPU:
                character.ChangeController<CharacterCommander_CPU>();
                break;

            case INPUTTYPE.KEYBOARD1:
                character.ChangeController<CharacterCommander_Player>();
                character.ChangeInputManager<PlayerInputManager_Keyboard1>();
                break;

            case INPUTTYPE.KEYBOARD2:
                character.ChangeController<CharacterCommander_Player>();
                character.ChangeInputManager<PlayerInputManager_Keyboard2>();
                break;

            case INPUTTYPE.GAMEPAD1:
                character.ChangeController<CharacterCommander_Player>();
                character.ChangeInputManager<PlayerInputManager_GamePadXB1>();
                break;

            case INPUTTYPE.GAMEPAD2:
                character.ChangeController<CharacterCommander_Player>();
                character.ChangeInputManager<PlayerInputManager_GamePadXB2>();
                break;
        }
    }

	private void UpdatePause(){
		// pause
		if(MenuInputManager.instance.BackButtonDown()){
			// Looked up on each press; pause toggles only when a GUICamera exists. Pause and
			// Resume read it, so it must be set first.
			guicamera = FindObjectOfType<GUICamera>();
			if(guicamera != null){
				TogglePause();
			}
		}
	}

	public void Pause() {
		_paused = true;
		// A time scale of 0 stops deltaTime-based timers such as dialogue timeouts and Invoke.
		Time.timeScale = 0;
		if (guicamera.pauseMenu != null) {
			guicamera.pauseMenu.SetActive(true);
		}
	}
	
	public void Resume() {
		_paused = false;
		Time.timeScale = 1;
		if (guicamera.pauseMenu != null) {
			guicamera.pauseMenu.SetActive(false);
		}
	}

	public void TogglePause() {
		if(_paused)
			Resume();
		else
			Pause();
	}
	
	public bool isPaused{
		get{
			return _paused;
		}
	}
}
