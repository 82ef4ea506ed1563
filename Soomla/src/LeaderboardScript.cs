/*
 * Shows an online leaderboard. OnEnable shows a message when there is no best score, and otherwise
 * calls LuanchLeaderboard. That method either opens a touch keyboard to ask for a name, which
 * Update then filters before relaunching, or posts the player's data and starts two coroutines.
 * The first, on gameCenter.leaderboard, fills mainStringFromServer, and LoadLeaderboard waits for
 * that string, parses it and lays out pooled row and medal-header objects in a vertical list under
 * mainParent. SelectTrophy moves the selection marker and reloads for the chosen trophy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI references for one leaderboard row. An id of -1 marks a row with no player.
/// </summary>
[Serializable]
public class leaderC
{
    public Text rank;
    public Image trophy;
    public PersianTextRealTime name;
    public Text score;
    public int id = -1;
}

public class LeaderboardScript : MonoBehaviour
{
    public Sprite[] playerTrophy;
    public GameObject playerMedals;
    public GameObject playerClass;
    public GameObject mainParent;
    public GameObject loading;
    public int trophyID;
    public RectTransform trophySelect;
    public RectTransform[] trophyButton;
    public GameObject outInRanking;
    public Text outRank;
    public Text outScore;
    public GameObject backG;
    public GameObject messageRoot;
    public GameObject messageRoot2;
    public PersianTextRealTime messageText;
    private bool leaderboardLoaded;
    private bool gameRegTrue;
    public static TouchScreenKeyboard keyboardFX;
    /// <summary>
    /// Both pools are created on the first successful load and reused afterwards.
    /// otherPlayerClone's size comes from the list length in that first reply only.
    /// </summary>
    private GameObject[] otherPlayerClone;
    private GameObject[] playersMedalClone;
    /// <summary>
    /// Ensures only the first medal header placed ever calls SetStart.
    /// </summary>
    private bool setStart;

    private void OnEnable()
    {
        // Because the flag is cleared here, the check below takes the launch branch.
        leaderboardLoaded = false;

        // With no best score yet, only the message is shown and nothing is requested.
        if (gameCenter.bestHighscore <= 0)
        {
            messageRoot2.SetActive(true);
            return;
        }

        messageRoot.SetActive(false);
        backG.SetActive(false);

        if (!leaderboardLoaded)
            LuanchLeaderboard();
        else
            backG.SetActive(true);
    }

    private void Update()
    {
        if (gameRegTrue)
        {
            // Until the keyboard reports done and not cancelled, every frame hides the loading
            // indicator and the list. A cancelled entry therefore leaves the list hidden.
            if ((keyboardFX.done) && (!keyboardFX.wasCanceled))
            {
                string str = keyboardFX.text;
                // Mode 0 keeps spaces; the name is capped at 25 characters.
                str = FilterUsernameForRegestery(0, str, 25);
                gameCenter.leaderboard.userName = str;
                gameRegTrue = false;
                LuanchLeaderboard();
            }
            else
            {
                leaderboardLoaded = false;
                loading.SetActive(false);
                mainParent.SetActive(false);
            }
        }
    }

    public void LuanchLeaderboard()
    {
        loading.SetActive(true);
        mainParent.SetActive(false);

        // There is no touch keyboard in the editor, so a fixed name skips the prompt.
        if (Application.isEditor)
            gameCenter.leaderboard.userName = "EditorPlayer";

        // An empty name opens the keyboard and hands control to Update instead of sending a
        // request.
        if (gameCenter.leaderboard.userName == string.Empty)
        {
            gameRegTrue = true;
            keyboardFX = TouchScreenKeyboard.Open(gameCenter.leaderboard.userName, TouchScreenKeyboardType.NamePhonePad, true, false, false, true, "لطفا اسم خود را وارد کنید");
            keyboardFX.text = gameCenter.leaderboard.userName;
        }
        else
        {
            gameCenter.leaderboard.playerID = -1;

            Debug.Log("PlayerID: " + gameCenter.leaderboard.playerID);

            Debug.Log("Start...");
            string url = "http://jangavar-leaderboard.example/gameLeaderboard2.php";
            WWWForm form = new WWWForm();
            // Numeric fields are wrapped in "#" on both sides. The high score is clamped to at
            // least 0.
            form.AddField("playerID", "#" + gameCenter.leaderboard.playerID.ToString() + "#");
            form.AddField("plyname", gameCenter.leaderboard.userName);
            form.AddField("highscore", "#" + Mathf.Max(0, gameCenter.bestHighscore).ToString() + "#");
            form.AddField("troghyID", "#" + trophyID.ToString() + "#");
            // Both hash fields are MD5 digests of a value with the same suffix appended, one for
            // the name and one for the device identifier.
            form.AddField("hash", gameCenter.leaderboard.Md5Sum((gameCenter.leaderboard.userName + "YOUR_HASH_SALT")));
            form.AddField("udevice", gameCenter.leaderboard.Md5Sum(SystemInfo.deviceUniqueIdentifier + "YOUR_HASH_SALT"));
            form.AddField("gameVersion", gameCenter.gameVersion);

            // A load still pending from an earlier tap is dropped, so only this reply is shown.
            StopAllCoroutines();
            gameCenter.leaderboard.WWWUrl = new WWW(url, form);
            // Cleared so that LoadLeaderboard waits for this request's reply instead of reading
            // the previous one.
            gameCenter.leaderboard.mainStringFromServer = string.Empty;
            StartCoroutine(gameCenter.leaderboard.ConnectingToServerProcessor(gameCenter.leaderboard.WWWUrl));
            StartCoroutine(LoadLeaderboard());
        }
    }

    /// <summary>
    /// A negative trID only repositions the marker on the current trophyID without reloading.
    /// LoadLeaderboard uses this after a load finishes.
    /// </summary>
    public void SelectTrophy(int trID)
    {
        if (trID >= 0)
            trophyID = trID;

        trophySelect.gameObject.SetActive(true);
        // The marker sits 70 units left of the chosen button, matches its size, and is scaled 0.3
        // wider and 0.2 taller.
        trophySelect.anchoredPosition3D = trophyButton[trophyID].anchoredPosition3D + new Vector3(-70f, 0f, 0f);
        trophySelect.sizeDelta = trophyButton[trophyID].sizeDelta;
        trophySelect.transform.localScale = trophyButton[trophyID].transform.localScale + new Vector3(0.3f, 0.2f, 0f);

        if (trID >= 0)
            LuanchLeaderboard();
    }

    /// <summary>
    /// Polls once per frame until the reply string is non-empty. If checkingConnectionFineshed is
    /// not 1, the reply text is shown as a message instead of a list.
    /// </summary>
    private IEnumerator LoadLeaderboard()
    {
        while (gameCenter.leaderboard.mainStringFromServer == string.Empty)
            yield return new WaitForEndOfFrame();

        if (gameCenter.leaderboard.checkingConnectionFineshed != 1)
        {
            loading.SetActive(false);
            mainParent.SetActive(true);
            messageRoot.SetActive(true);
            messageText.text = gameCenter.leaderboard.mainStringFromServer;
            messageText.updateText = true;
        }
        else
        {
            Debug.Log("Start List...");
            // The first line holds the player's fields joined by "|||": rank, id, name, score,
            // trophy id and list length. Turning the separators into newlines lets ReadLine return
            // one field at a time.
            StringReader strReader = new StringReader(gameCenter.leaderboard.mainStringFromServer);
            string oneLine = strReader.ReadLine();
            oneLine = oneLine.Replace("|||", "\n");
            StringReader strReaderX = new StringReader(oneLine);

            Debug.Log(oneLine);

            playerRankValue playerValue = default(playerRankValue);
            playerValue.rank = int.Parse(strReaderX.ReadLine().ToString());
            playerValue.id = int.Parse(strReaderX.ReadLine().ToString());
            playerValue.name = strReaderX.ReadLine().ToString();
            playerValue.score = int.Parse(strReaderX.ReadLine().ToString());
            int receivedTrophyID = int.Parse(strReaderX.ReadLine().ToString());
            // An out-of-range trophy id is ignored and the current trophyID is kept, so the sprite
            // and button lookups stay in range.
            if (receivedTrophyID >= 0 && receivedTrophyID < playerTrophy.Length && receivedTrophyID < trophyButton.Length)
                trophyID = receivedTrophyID;
            int trophyLen = Mathf.Max(0, int.Parse(strReaderX.ReadLine().ToString()));

            Debug.Log(trophyButton.Length);
            // With a list length of 20 and 4 trophy buttons the limit is 60, so rank 61 shows the
            // out-of-ranking panel.
            if (playerValue.rank > trophyLen * (trophyButton.Length - 1))
                outInRanking.SetActive(true);
            else
                outInRanking.SetActive(false);

            outRank.text = playerValue.rank.ToString();
            outScore.text = playerValue.score.ToString();

            playerRankValue otherPlayerValue = default(playerRankValue);
            int idx = 0;
            int rankID = 0;

            if (otherPlayerClone == null)
                otherPlayerClone = new GameObject[trophyLen];

            if (playersMedalClone == null)
                playersMedalClone = new GameObject[4];

            // Rows with no matching reply line keep the placeholder name "-", score 0 and id -1.
            for (int i = 1; i <= otherPlayerClone.Length; ++i)
            {
                otherPlayerValue = default(playerRankValue);
                int ix = i - 1;
                rankID++;

                otherPlayerValue.id = -1;
                otherPlayerValue.name = "-";
                otherPlayerValue.score = 0;

                oneLine = strReader.ReadLine();

                if (oneLine != null)
                {
                    oneLine = oneLine.Replace("|||", "\n");
                    strReaderX = new StringReader(oneLine);
                    otherPlayerValue.rank = int.Parse(strReaderX.ReadLine().ToString());
                    otherPlayerValue.id = int.Parse(strReaderX.ReadLine().ToString());
                    otherPlayerValue.name = strReaderX.ReadLine().ToString();
                    otherPlayerValue.score = int.Parse(strReaderX.ReadLine().ToString());
                }

                // A medal header goes before rows 1, 4 and max(10, length/2.5)+1. Each test also
                // needs idx to match, so each header is placed once. For a length of 50 the third
                // is before row 21, and for 20 it is before row 11.
                if (((i >= 1 && i < 4) && idx == 0)
                    || ((i >= 4 && i < Mathf.Max(10, (int)(trophyLen / 2.5f))+1) && idx == 1)
                    || ((i >= Mathf.Max(10, (int)(trophyLen / 2.5f))+1) && idx == 2))
                {
                    idx++;
                    rankID = 1;

                    if (playersMedalClone[idx - 1] == null)
                        playersMedalClone[idx - 1] = Instantiate(playerMedals);

                    // The header's type index is idx-1, which runs from 0 to 2 across the three
                    // headers.
                    playersMedalClone[idx - 1].GetComponent<LeaderClass>().OnMedals(trophyID, Mathf.Max(0, idx - 1), playerTrophy[trophyID]);
                    playersMedalClone[idx - 1].GetComponent<RectTransform>().SetParent(mainParent.transform);
                    playersMedalClone[idx - 1].transform.localScale = new Vector3(1f, 1f, 1f);

                    // Each header adds 20 units of offset. With idx 1 and i 1 the header lands at
                    // y -50 and row 1 at -100. At i 4 with idx 2 they land at -270 and -320.
                    playersMedalClone[idx - 1].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -(30 + 20 * idx) - (i - 2 + idx) * 50, 0f);

                    if (!setStart)
                    {
                        playersMedalClone[idx - 1].GetComponent<LeaderClass>().SetStart();
                        setStart = true;
                    }

                    playersMedalClone[idx - 1].SetActive(true);
                }

                // The displayed rank is the list position i, which replaces the rank parsed from
                // the reply.
                otherPlayerValue.rank = i;

                if (otherPlayerClone[ix] == null)
                    otherPlayerClone[ix] = Instantiate(playerClass);

                otherPlayerValue.trophy = playerTrophy[trophyID];
                otherPlayerClone[ix].GetComponent<LeaderClass>().SetPlayerClass(otherPlayerValue);
                otherPlayerClone[ix].GetComponent<RectTransform>().SetParent(mainParent.transform);
                otherPlayerClone[ix].transform.localScale = new Vector3(1f, 1f, 1f);
                otherPlayerClone[ix].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -(30 + 20 * idx) - (i - 1 + idx) * 50, 0f);
                otherPlayerClone[ix].SetActive(true);

                // The row whose id equals the player's parsed id is highlighted.
                if (playerValue.id == otherPlayerValue.id)
                    otherPlayerClone[ix].GetComponent<LeaderClass>().AddShadow();

                // Places one row per frame.
                yield return new WaitForEndOfFrame();
            }

            // For example, a length of 20 with 3 headers gives 23*51+60 = 1233. The content is
            // then anchored down by half its height.
            int contentHeight = (trophyLen + 3) * 51 + (20 * idx);
            mainParent.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, contentHeight);
            mainParent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -(contentHeight / 2), 0f);

            leaderboardLoaded = true;
            loading.SetActive(false);
            backG.SetActive(true);
            mainParent.SetActive(true);

            // Repositions the marker, since the reply may have changed trophyID.
            SelectTrophy(-1);
        }
    }

    /// <summary>
    /// Strips the "|||" token used by the reply format, several other multi-character tokens and
    /// newlines from a name. When either listed word appears, the whole name is lowercased as the
    /// word is removed. Mode 1 also strips spaces, and the result is cut to maxCharacter
    /// characters.
    /// </summary>
    public string FilterUsernameForRegestery(int mode, string unText, int maxCharacter)
    {
        unText = unText.Replace("|||", string.Empty);
        unText = unText.Replace("[*S*]", string.Empty);
        unText = unText.Replace("%%%", string.Empty);
        unText = unText.Replace("$$$", string.Empty);
        unText = unText.Replace("@@", string.Empty);
        unText = unText.Replace("~~", string.Empty);
        unText = unText.Replace("^^", string.Empty);
        unText = unText.Replace("**", string.Empty);
        unText = unText.Replace("\n", string.Empty);

        if (unText.ToLower().Contains("sex") || unText.ToLower().Contains("fuck"))
        {
            unText = unText.ToLower().Replace("sex", string.Empty);
            unText = unText.ToLower().Replace("fuck", string.Empty);
        }

        if (mode == 1)
        {
            unText = unText.Replace(" ", string.Empty);
            unText = unText.Replace("\n", string.Empty);
        }

        if (unText.Length > maxCharacter)
            unText = unText.Substring(0, maxCharacter);

        return unText;
    }
}
