/*
 * One component drives both a leaderboard row and a medal header. SetPlayerClass fills the row's
 * rank, trophy, name and score, AddShadow and RemoveShadow switch that row between a highlighted
 * and a plain look, and OnMedals shows exactly one cup name and one cup type. FixedUpdate compares
 * the object's vertical position with a static position recorded by SetStart and toggles the
 * optimizePanel objects and its own Image as the distance crosses a threshold. lastPos is static,
 * so whichever instance calls SetStart sets the reference point for every instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class leaderC2
{
    public Image mainCuxpSprite;
    public GameObject[] cupNames;
    public GameObject[] cupTypes;
}

public class LeaderClass : MonoBehaviour
{
    public leaderC playerClass;
    public leaderC2 playersMedals;
    public GameObject[] optimizePanel;
    /// <summary>
    /// Set by AddShadow so that the next SetPlayerClass call on this reused row restores the plain
    /// styling before showing another entry.
    /// </summary>
    private bool storeEffect;
    /// <summary>
    /// Whether the panels are currently shown, so FixedUpdate touches them only when the state
    /// flips and not on every physics step.
    /// </summary>
    private bool leaderAct;

    public void SetPlayerClass(playerRankValue playerValue)
    {
        playerClass.id = playerValue.id;
        playerClass.rank.text = playerValue.rank.ToString();
        playerClass.trophy.sprite = playerValue.trophy;
        playerClass.name.text = playerValue.name;
        playerClass.name.updateText = true;
        playerClass.score.text = playerValue.score.ToString();

        // Rows are pooled and refilled on each reload, so a row highlighted as the player's on the
        // previous load is reset here.
        if (storeEffect)
            RemoveShadow();

        storeEffect = false;
    }

    /// <summary>
    /// Each call adds a new Shadow and Outline to the rank and score texts and enlarges the fonts
    /// and row height. RemoveShadow reverses these values.
    /// </summary>
    public void AddShadow()
    {
        playerClass.rank.gameObject.AddComponent<Shadow>();
        playerClass.rank.gameObject.AddComponent<Outline>();
        playerClass.rank.gameObject.GetComponent<Text>().fontSize = 30;
        GetComponent<Image>().color = new Color(1f, 1f, 0f, 0.5019608f);
        playerClass.name.gameObject.GetComponent<Text>().fontSize = 24;
        // Keeps the current width and sets the height to 50. RemoveShadow sets it back to 40.
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, 50f);
        playerClass.score.gameObject.AddComponent<Shadow>();
        playerClass.score.gameObject.AddComponent<Outline>();
        playerClass.score.gameObject.GetComponent<Text>().fontSize = 40;
        storeEffect = true;
    }

    /// <summary>
    /// Does not clear storeEffect itself. SetPlayerClass clears it after calling this.
    /// </summary>
    public void RemoveShadow()
    {
        Destroy(playerClass.rank.gameObject.GetComponent<Shadow>());
        Destroy(playerClass.rank.gameObject.GetComponent<Outline>());
        playerClass.rank.gameObject.GetComponent<Text>().fontSize = 24;
        playerClass.name.gameObject.GetComponent<Text>().fontSize = 20;
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, 40f);
        GetComponent<Image>().color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 0.6862745f);
        Destroy(playerClass.score.gameObject.GetComponent<Shadow>());
        Destroy(playerClass.score.gameObject.GetComponent<Outline>());
        playerClass.score.gameObject.GetComponent<Text>().fontSize = 24;
    }

    /// <summary>
    /// Hides every cup name and type, then enables the one at cupID and the one at typeRankID. Both
    /// must be valid indices into their arrays.
    /// </summary>
    public void OnMedals(int cupID, int typeRankID, Sprite spCup)
    {
        playersMedals.mainCuxpSprite.sprite = spCup;

        // Runs to the longer array's length so both are fully cleared. For example, with 3 names
        // and 5 types it loops 5 times and skips names at indices 3 and 4.
        for (int index = 0; index < Mathf.Max(playersMedals.cupNames.Length, playersMedals.cupTypes.Length); ++index)
        {
            if (playersMedals.cupNames.Length > index)
                playersMedals.cupNames[index].SetActive(false);

            if (playersMedals.cupTypes.Length > index)
                playersMedals.cupTypes[index].SetActive(false);
        }

        playersMedals.cupNames[cupID].SetActive(true);
        playersMedals.cupTypes[typeRankID].SetActive(true);
    }

    public void SetStart()
    {
        // Writes the shared static field, so this moves the reference point for every LeaderClass
        // instance.
        lastPos = transform.position;
    }

    public bool xxc = false;
    public void FixedUpdate()
    {
        if (xxc)
            Debug.Log(transform.position.y + " , " + lastPos.y + " , " + Mathf.Abs(transform.position.y - lastPos.y) + " , " + (transform.position.y - lastPos.y));

        float moveThreshold = 0f;

        // In a game the band is 400 units, otherwise 7. For example, an object 10 units from
        // lastPos hides its panels outside a game but keeps them shown in one.
        if (GameMenu._gameMenu.inGame)
            moveThreshold = 400f;
        else
            moveThreshold = 7f;

        if (Mathf.Abs(transform.position.y - lastPos.y) < moveThreshold)
        {
            if (!leaderAct)
            {
                bool role = true;

                foreach (GameObject x in optimizePanel)
                    x.SetActive(role);

                GetComponent<Image>().enabled = role;
                leaderAct = true;
            }
        }
        else
        {
            if (leaderAct)
            {
                bool role = false;

                foreach (GameObject x in optimizePanel)
                    x.SetActive(role);

                GetComponent<Image>().enabled = role;
                leaderAct = false;
            }
        }
    }

    private static Vector3 lastPos = Vector3.zero;
}
