/*
 * Browses the general ranking one track at a time. Next and Prev step through the tracks sorted by
 * index, wrapping at both ends, by changing the shared selection; the grid is rebuilt when
 * evtCurSelectedTrackChanged calls back. Each rebuild destroys the previous cells and adds one
 * Facebook cell per ranked player, or shows a no-results label instead. An arrow texture scrolls
 * with the drag speed of the scroll view, and a Facebook disconnect destroys the whole object.
 */
using UnityEngine;

public class GUI_Ranking : GUI_Base
{
    // Evenements
    public event ButtonHandler evtBtnBackClicked;

    // Attributs
    public UILabel lblNoResults;
    // Scroll
    public Transform trsfScrollView;
    public UITexture txtSrollArrows;
    public UILabel lblTrackName;
    public GUI_CellFacebook scrptCellFacebookPrefab;
    public UIGrid scrptGrid;
    public UIPanel panel;

    private StaticDataCollection.Track curSelectedTrack;
    private StaticDataCollection.PlayerTrackInfo[] tPlayersSortedByRank;
    /// <summary>
    /// Cells from the last reload, kept so ClearGrid can destroy them.
    /// </summary>
    private GUI_CellFacebook[] tscrptCells;

    private int iCurTrack;
    private StaticDataCollection.Track curTrack;
    private StaticDataCollection.Track[] tAllTracksSorted;
    /// <summary>
    /// Scroll view x on the previous frame; together with fCurDelta, the smoothed per-frame
    /// movement, it drives the arrow texture.
    /// </summary>
    private float fPrevScrollViewPosition;
    private float fCurDelta;

    // overrides
    override protected void GuiShown()
    {
        base.GuiShown();
        EventGA("GUIShown");
        tAllTracksSorted = LANROREX_StaticData.GetAllTracksSortedByIndice();
        curSelectedTrack = LANROREX_StaticData.GetCurSelectectedTrack();
        iCurTrack = curSelectedTrack.iIndice;

        ReloadWithCurPlayers();
    }

    public void BtnBackClicked()
    {
        EventGA("ButtonBack");
        if (evtBtnBackClicked != null)
        {
            evtBtnBackClicked(this);
        }
    }

    public void NextTrack()
    {
        // Past the last track the index wraps to 0: with 4 tracks, 3 becomes 0. The grid is
        // rebuilt by the selection callback, not here.
        ++iCurTrack;
        if (iCurTrack > tAllTracksSorted.Length - 1)
        {
            iCurTrack = 0;
        }

        LANROREX_StaticData.SetCurSelectectedTrack(tAllTracksSorted[iCurTrack]);
    }

    public void PrevTrack()
    {
        --iCurTrack;
        if (iCurTrack < 0)
        {
            iCurTrack = tAllTracksSorted.Length - 1;
        }

        LANROREX_StaticData.SetCurSelectectedTrack(tAllTracksSorted[iCurTrack]);
    }

    // Callback
    public void OnCurSelectedTrackChanged(StaticDataCollection.Track _newTrack)
    {
        curSelectedTrack = _newTrack;

        ReloadWithCurPlayers();
    }

    public void OnFacebookConnectStatusChanged(bool _bNewStatus)
    {
		// A disconnect destroys this GUI object; a reconnect does nothing here.
		if(_bNewStatus == false)
		{
			Destroy(gameObject);
		}
    }

    // Private functions
    private void ReloadWithCurPlayers()
    {
        lblTrackName.text = Language.Get(curSelectedTrack.sTrackId);

        ClearGrid();
        // Panel widgets are made non-static for the rebuild and are made static again only after
        // the new cells are placed.
        panel.widgetsAreStatic = false;

        // Read again from LANROREX_StaticData, so the shared selection wins over the value passed in.
        curSelectedTrack = LANROREX_StaticData.GetCurSelectectedTrack();
        tPlayersSortedByRank = LANROREX_StaticData.GetAllPlayersSortedByRankGeneral(curSelectedTrack.sTrackId);

        if (tPlayersSortedByRank != null && tPlayersSortedByRank.Length > 0)
        {
            ShowNoResult(false);
            tscrptCells = new GUI_CellFacebook[tPlayersSortedByRank.Length];

            int i = 0;
            Vector3 offsetDown = new Vector3(0, -80, 0);
            Vector3 offsetUp = new Vector3(0, 80, 0);
            foreach (StaticDataCollection.PlayerTrackInfo player in tPlayersSortedByRank)
            {
                GUI_CellFacebook scrptNewCellFacebook = ((GameObject)GameObject.Instantiate(scrptCellFacebookPrefab.gameObject)).GetComponent<GUI_CellFacebook>();

                scrptNewCellFacebook.transform.parent = scrptGrid.transform;
                scrptNewCellFacebook.transform.localScale = Vector3.one;
                scrptNewCellFacebook.SetupCell(player);

                // Cells alternate vertically: even indices move up 80 and odd ones down 80, so the
                // first three ranks sit up, down, up.
                if (i % 2 == 0)
                {
                    scrptNewCellFacebook.OffSetContent(offsetUp);
                }
                else
                {
                    scrptNewCellFacebook.OffSetContent(offsetDown);
                }

                tscrptCells[i] = scrptNewCellFacebook;

                ++i;
            }
            scrptGrid.repositionNow = true;
            scrptGrid.Reposition();
        }
        else
        {
            ShowNoResult(true);
        }

        panel.widgetsAreStatic = true;
    }

    private void ShowNoResult(bool _bShowNoResults)
    {
        trsfScrollView.gameObject.SetActive(!_bShowNoResults);
        txtSrollArrows.gameObject.SetActive(!_bShowNoResults);
        lblNoResults.gameObject.SetActive(_bShowNoResults);
    }

    private void ClearGrid()
    {
        if (tscrptCells != null)
        {
            foreach (GUI_CellFacebook cellFacebook in tscrptCells)
            {
                if (cellFacebook != null)
                {
                    // Each cell is detached first because Destroy is deferred until after the
                    // current update loop; this way the Reposition below already leaves the cell
                    // out.
                    cellFacebook.transform.parent = null;
                    Destroy(cellFacebook.gameObject);
                }
            }
        }
        scrptGrid.Reposition();
    }

    private void OnEnable()
    {
        // Starting from the current x keeps the first frame's measured movement at zero.
        fPrevScrollViewPosition = trsfScrollView.localPosition.x;
        LANROREX_StaticData.evtCurSelectedTrackChanged += OnCurSelectedTrackChanged;
        LANROREX_StaticData.evtFacebookStatusChanged += OnFacebookConnectStatusChanged;
    }

    private void OnDisable()
    {
        LANROREX_StaticData.evtCurSelectedTrackChanged -= OnCurSelectedTrackChanged;
        LANROREX_StaticData.evtFacebookStatusChanged -= OnFacebookConnectStatusChanged;
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // While the pointer is held, fCurDelta eases toward this frame's x movement at rate 7;
            // on release it eases back to 0 at rate 15.
            fCurDelta = Mathf.Lerp(fCurDelta, trsfScrollView.localPosition.x - fPrevScrollViewPosition, Time.deltaTime * 7);
        }
        else
        {
            fCurDelta = Mathf.Lerp(fCurDelta, 0, Time.deltaTime * 15);
        }

        Rect texRect = txtSrollArrows.uvRect;
        // Example: a delta of 10 at 60 frames per second lowers the u offset by 0.05 × (1/60) × 10
        // ≈ 0.0083 per frame.
        texRect.x -= 0.05f * Time.deltaTime * fCurDelta;
        txtSrollArrows.uvRect = texRect;

        fPrevScrollViewPosition = trsfScrollView.localPosition.x;

        if (!bBlockedButton)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                BtnBackClicked();
            }
        }
    }
}
