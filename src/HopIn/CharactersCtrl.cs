/*
 * Spawns the character prefabs whose names contain the listed substrings, places them under a
 * container near the camera, and keeps only the stored selection active as the game manager's
 * Player, with MovedEye as the first-run default. For MovedEye, Player is then pointed at the
 * character's Body child, whose Eye component the Eye* methods here forward to. Awake must run
 * before Start, because Start reads the Player that SetCharacter assigned. Hop makes the eye blink
 * when that applies and pulses an IsHop animator bool for one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{

    public class CharactersCtrl : MonoBehaviour
    {

        /// <summary>
        /// Each entry spawns every prefab whose name contains it, so one entry can yield several
        /// characters.
        /// </summary>
        public string[] charactersNames;
        public GameObject charactersContainer;

        /// <summary>
        /// Spawned instances in spawn order. SetCharacter and CharacterSelect search them by name
        /// substring, so the first match wins.
        /// </summary>
        [HideInInspector]
        public List<GameObject> characters = new List<GameObject>();
        private QGameManager gameManager;
        private Animator animPlayer;
        private QMovePlayer movePlayerScript;
        private Eye eye;

        private void Awake()
        {
            gameManager = QGameManager.instance;

            // The array entries are later overwritten with their spawned instances.
            GameObject[] charactersArray = Resources.LoadAll<GameObject>("Prefab/Characters/");

            for (int i = 0; i < charactersNames.Length; i++)
            {
                for (int j = 0; j < charactersArray.Length; j++)
                {
                    if (charactersArray[j].name.Contains(charactersNames[i]))
                    {
                        string res = charactersArray[j].name;
                        // Places characters one unit left of the camera; a camera at x=5 puts them
                        // at (4, 1, -0.43).
                        float characterPosX = gameManager.mainCamera.transform.position.x - 1;
                        charactersArray[j] = Instantiate(charactersArray[j], new Vector3(characterPosX, 1, -0.43f), Quaternion.identity);

                        charactersArray[j].transform.parent = charactersContainer.transform;
                        // Restores the asset name, which Instantiate would otherwise suffix with
                        // "(Clone)", so logs and stored selections use the plain prefab name.
                        charactersArray[j].name = res;
                        characters.Add(charactersArray[j]);


                    }
                }
            }

            // An unset key reads back as empty, so this branch runs only on first launch and
            // stores MovedEye along with its strIsEarned-prefixed flag.
            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter) == string.Empty)
            {
                PlayerPrefs.SetString(gameManager.strSelectedCharacter, "MovedEye");
                PlayerPrefsX.SetBool(gameManager.strIsEarned + gameManager.strSelectedCharacter, true);
            }

            SetCharacter(PlayerPrefs.GetString(gameManager.strSelectedCharacter));
        }

        void Start()
        {
            // Player already holds the chosen character, or its Body child, because Awake ran
            // SetCharacter.
            animPlayer = gameManager.Player.GetComponent<Animator>();
            movePlayerScript = gameManager.Player.GetComponent<QMovePlayer>();
            // The Eye* forwarding methods rely on eye, which is assigned only here and in
            // MoveBallReload, and only while MovedEye is selected.
            if (PlayerPrefs.GetString(QGameManager.instance.strSelectedCharacter) == "MovedEye")
            {
                eye = gameManager.Player.GetComponent<Eye>();
            }
        }
        /// <summary>
        /// Refreshes the cached components from the current Player, resets QMovePlayer through
        /// SetUpInitProperties and clears IsGameOver, so it must follow any change to Player.
        /// </summary>
        public void MoveBallReload()
        {

            if (PlayerPrefs.GetString(QGameManager.instance.strSelectedCharacter) == "MovedEye")
            {
                print("new eye");
                eye = null;
                eye = gameManager.Player.GetComponent<Eye>();
            }
            movePlayerScript = gameManager.Player.GetComponent<QMovePlayer>();
            movePlayerScript.SetUpInitProperties();
            QGameManager.instance.IsGameOver = false;
        }
        void Update()
        {

        }

        /// <summary>
        /// Saves the selection and its strIsEarned flag only when some character's name contains
        /// name, then leaves just the chosen one active.
        /// </summary>
        public void SetCharacter(string name)
        {
            gameManager.Player = CharacterSelect(name);

            for (int i = 0; i < characters.Count; i++)
            {
                if (characters[i].name.Contains(name))
                {
                    PlayerPrefs.SetString(gameManager.strSelectedCharacter, name);
                    PlayerPrefsX.SetBool(gameManager.strIsEarned + name, true);

                }
            }
            print("Selected-> " + gameManager.Player.name);
            DisableCharacters(gameManager.Player);

            // Moves Player from the root to its Body child, so later GetComponent calls find the
            // Eye. If several children are named Body, the last one wins.
            if (gameManager.Player.name.Contains("MovedEye"))
            {
                foreach (Transform item in gameManager.Player.transform)
                {
                    if (item.name == "Body")
                    {
                        gameManager.Player = item.gameObject;
                    }
                }
                gameManager.Player.GetComponent<Eye>().enabled = true;
            }

        }
        public void EyeDeactive()
        {
            eye.DeActive();
        }

        public void EyeInCenter()
        {
            eye.EyeInCenter();
        }

        public void EyeSetUpInitProperties()
        {

            eye.SetUpInitProperties();
        }

        /// <summary>
        /// Returns the first character whose name contains name, or null; "Eye" would match
        /// "MovedEye".
        /// </summary>
        private GameObject CharacterSelect(string name)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                if (characters[i].name.Contains(name))
                {
                    return characters[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Activates obj and deactivates every other character. An obj that is not in the list
        /// leaves all characters inactive.
        /// </summary>
        private void DisableCharacters(GameObject obj)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                if (characters[i] == obj)
                {
                    characters[i].SetActive(true);
                }
                else
                {
                    characters[i].SetActive(false);
                }
            }
        }

        public void Hop()
        {

            // When MovedEye is selected, Player is its Body, which carries the Eye.
            if (PlayerPrefs.GetString(gameManager.strSelectedCharacter).Contains("MovedEye"))
            {
                gameManager.Player.GetComponent<Eye>().BlinkThenRotate();
            }

            if (gameManager.Player.GetComponent<Animator>())
            {
                // The Animator is fetched again on every hop, because Player may have changed
                // since Start.
                animPlayer = gameManager.Player.GetComponent<Animator>();
                StartCoroutine(AnimationPlay("IsHop"));
            }
        }

        /// <summary>
        /// Sets the bool, waits one frame, then clears it, so the Animator sees it only during that
        /// frame.
        /// </summary>
        IEnumerator AnimationPlay(string name)
        {
            animPlayer.SetBool(name, true);
            yield return null;
            animPlayer.SetBool(name, false);
        }


    }
}
