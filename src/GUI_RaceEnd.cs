/*
 * End-of-race screen. The player's stored best race and best lap on the current track, and a
 * podium rank, come from the static data, while a six-slot table mixes the stored AI results with
 * this run. The table is built on show and again each time evtPlayerAdded fires while the screen
 * is enabled. Share, Try Again and End log the click, then raise their events.
 */
using UnityEngine;

public class GUI_RaceEnd : GUI_Base
{
    // Events
    public event ButtonHandler evtBtnShareClicked;
    public event ButtonHandler evtBtnTryAgainClicked;
    public event ButtonHandler evtBtnEndClicked;

    // Attributes
    public UISprite sprtPosition;
    public UILabel lblPosition, lblSt;
    public UILabel lblBestTime, lblBestLap; // this player
    public UILabel[] tLblNames, tLblBestTimes, tLblBestLaps; // general ranking

    override protected void GuiShown()
    {
        base.GuiShown();
        EventGA("GUIShown");
        StaticDataCollection.PlayerTrackInfo player = LANROREX_StaticData.GetPlayer(LANROREX_StaticData.GetCurSelectectedTrack().sTrackId, "player");
        lblBestTime.text = LANROREX_StaticFunctions.SecondsToFormatedString(player.fTrackBestRace);
        lblBestLap.text = LANROREX_StaticFunctions.SecondsToFormatedString(player.fTrackBestLap);

        // The rank is zero-based: 0 is shown as "1" with the exponent text for rank 0. Ranks of 3
        // and above turn both labels white, lower ones black.
        int iRank = LANROREX_StaticData.GetPodiumByDifficultyForPlayer(player);
        sprtPosition.spriteName = LANROREX_StaticFunctions.GetImageNameForRank(iRank);
        lblPosition.text = (iRank + 1).ToString();
        lblSt.text = LANROREX_StaticFunctions.GetExposantForRank(iRank);

        if (iRank >= 3)
        {
            lblSt.color = Color.white;
            lblPosition.color = Color.white;
        }
        else
        {
            lblSt.color = Color.black;
            lblPosition.color = Color.black;
        }

        NewPlayerResult(null);
    }

    /// <summary>
    /// _player is not read; the table is always rebuilt from the static data.
    /// </summary>
    private void NewPlayerResult(StaticDataCollection.PlayerTrackInfo _player)
    {
        StaticDataCollection.PlayerTrackInfo[] tPlayers = LANROREX_StaticData.GetAllPlayersSortedByBestRace(LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
        StaticDataCollection.PlayerInGameInfo curPlayerInGameInfo = LANROREX_StaticData.GetCurPlayerInGameInfo();

        StaticDataCollection.PlayerTrackInfo[] playersSelected = new StaticDataCollection.PlayerTrackInfo[6];

        // This run's row: the best lap is the smallest entry in lTimeLaps, and the best race is
        // the current total time.
        StaticDataCollection.PlayerTrackInfo curPlayerTrackInfo = new StaticDataCollection.PlayerTrackInfo(
            LANROREX_StaticData.GetCurSelectectedTrack().sTrackId,
            LANROREX_StaticFunctions.GetMinValueInList(curPlayerInGameInfo.lTimeLaps),
            curPlayerInGameInfo.fCurTime,
            curPlayerInGameInfo.sPlayerId,
            curPlayerInGameInfo.sPlayerName,
            string.Empty,
            curPlayerInGameInfo.iRank,
            0,
            0,
            0);

        int playerNbs = tPlayers.Length;
        bool bAlreadyAdded = false;
        int iCurIndice = 0;

        // Only entries whose id starts with "IA" are kept, in the given sorted order; other stored
        // players stay out of this table.
        for (int i = 0; i < playerNbs; i++)
        {
            // Met les scores des joueurs ia sauf si on a déjà mis un score au dessus, on rajoute le notre
            if (tPlayers[i].sPlayerId.Substring(0, 2) == "IA")
            {
                // Because of <=, a run that ties an AI time is listed above that AI. Example: AI
                // times 60, 70, 80 and a run of 65 give rows 60, 65, 70, 80.
                if (bAlreadyAdded == false && curPlayerInGameInfo.fCurTime <= tPlayers[i].fTrackBestRace)
                {
                    bAlreadyAdded = true;
                    playersSelected[iCurIndice] = curPlayerTrackInfo;
                    iCurIndice++;
                }
                playersSelected[iCurIndice] = tPlayers[i];
                iCurIndice++;
            }
        }

        // A run slower than every AI, or one with no AI entries at all, is appended after them.
        if (bAlreadyAdded == false)
        {
            playersSelected[iCurIndice] = curPlayerTrackInfo;
        }

        int iRow = 0;
        foreach (StaticDataCollection.PlayerTrackInfo playerTrackInfo in playersSelected)
        {
            // Empty slots blank their row, so text from an earlier build does not linger.
            if (playerTrackInfo != null)
            {
                // Names longer than 19 characters are cut to 19 and followed by "...".
                if (playerTrackInfo.sPlayerName.Length > 19)
                {
                    tLblNames[iRow].text = playerTrackInfo.sPlayerName.Substring(0, 19) + "...";
                }
                else
                {
                    tLblNames[iRow].text = playerTrackInfo.sPlayerName;
                }

                tLblBestLaps[iRow].text = LANROREX_StaticFunctions.SecondsToFormatedString(playerTrackInfo.fTrackBestLap);
                tLblBestTimes[iRow].text = LANROREX_StaticFunctions.SecondsToFormatedString(playerTrackInfo.fTrackBestRace);
            }
            else
            {
                tLblNames[iRow].text = string.Empty;
                tLblBestLaps[iRow].text = string.Empty;
                tLblBestTimes[iRow].text = string.Empty;
            }

            iRow++;
        }
    }

    private void OnEnable()
    {
        LANROREX_StaticData.evtPlayerAdded += NewPlayerResult;
    }

    private void OnDisable()
    {
        LANROREX_StaticData.evtPlayerAdded -= NewPlayerResult;
    }

    public void BtnShareClicked()
    {
        EventGA("ButtonShare");
        if (evtBtnShareClicked != null)
        {
            evtBtnShareClicked(this);
        }
    }

    public void BtnTryAgainClicked()
    {
        EventGA("ButtonTryAgain");
        if (evtBtnTryAgainClicked != null)
        {
            evtBtnTryAgainClicked(this);
        }
    }

    public void BtnEndClicked()
    {
        EventGA("ButtonEnd");
        if (evtBtnEndClicked != null)
        {
            evtBtnEndClicked(this);
        }
    }
}
