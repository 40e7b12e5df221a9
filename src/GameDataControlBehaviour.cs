/*
 * Provides an in-game editor over the shared GameData tables, built on Unity's immediate-mode GUI.
 * Start loads the XML through XMLControl and keeps a reference to GameData.Instance. OnGUI then
 * rebuilds the whole screen on every GUI event: a tab toolbar, one per-table method chosen by the
 * selected tab, and a button that writes the in-memory tables back to XML. Each per-table method
 * draws an entry list on the left and a detail panel on the right. All of them share the selection
 * index selectID, the left-list scroll offset and one reusable Rect, and each keeps its own edit
 * index and string buffers. Typed values live only in those buffers until a row's Save parses them
 * into the data.
 */
using UnityEngine;

public class GameDataControlBehaviour : MonoBehaviour
{
    /// <summary>
    /// Reference taken from GameData.Instance in Start. Every tab reads and changes the tables
    /// through it, and Save To Xml assigns it back to GameData.Instance before the XML is written.
    /// </summary>
    public GameData gameData;
    /// <summary>
    /// A single Rect is reused for almost every control and is reset with Set right before each
    /// use. Its coordinates are relative to the innermost open group or scroll view, so the same
    /// numbers land in different screen places depending on which Begin call is currently open.
    /// </summary>
    Rect rect;
    /// <summary>
    /// Assigned to GUI.skin at the top of every OnGUI call, so every control drawn after that uses
    /// it. The base-data tab also measures label text with GUI.skin.label, so this skin's font
    /// decides where those text fields are placed.
    /// </summary>
    public GUISkin guiskin;
    #region scrollview根数据
    /// <summary>
    /// Scroll offset of the left-hand entry list. Every tab passes this same field to its list's
    /// BeginScrollView, so switching tabs keeps the offset the previous tab's list was scrolled to.
    /// </summary>
    private Vector2 scrollPos = Vector2.zero;
    #endregion

    /// <summary>
    /// Tab captions for the toolbar. The position of a caption in this array is the toolbarInt
    /// value that OnGUI's switch dispatches on.
    /// </summary>
    private string[] toolbarStrings;
    /// <summary>
    /// Index of the selected tab, written back from GUI.Toolbar on every OnGUI call. It starts at
    /// 0, so the level tab is shown first.
    /// </summary>
    private int toolbarInt = 0;

	// Use this for initialization
	void Start ()
    {
        // Ten captions, one for each case 0 to 9 in OnGUI's switch. Adding a tab needs both a
        // caption here, in the matching position, and a case there.
        toolbarStrings = new string[] { "GameLevel", "PlayerInfo", "EnemyInfo", "TowerInfo", "WeaponMode", "WeaponInfo", "GamebaseData", "BossInfo", "ProptyInfo", "AchieveInfo" };

        // The XML is loaded before the next line reads GameData.Instance, so the reference kept in
        // gameData points at the loaded tables rather than at whatever the singleton held before.
        XMLControl.Instance.LoadXMLNow();
        gameData = GameData.Instance;
        // The list scroll offset starts at the top.
        scrollPos = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Unity can call OnGUI several times per frame, once for each layout, input and repaint event.
    /// No layout state is kept between calls: everything is redrawn from fields, and a button
    /// returns true only on the call that handles its click. The order inside one call is skin,
    /// header and toolbar, info box, the selected tab's body, and finally the Save To Xml button.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = guiskin;
        // Header strip across the full screen width, 70 px tall. The toolbar is drawn inside it,
        // 30 px down with a 10 px margin on each side.
        rect.Set(0, 0, Screen.width, 70);
        GUI.Box(rect, "Select bar");
        rect.Set(10, 30, Screen.width - 20, 30);
        // GUI.Toolbar returns the index of the clicked button, or the incoming index when nothing
        // was clicked.
        toolbarInt = GUI.Toolbar(rect, toolbarInt, toolbarStrings);
        // This is checked right after the toolbar, the only control drawn so far in this call.
        // When it reports a change, selectID is cleared, because an index chosen in one table
        // could be out of range or point at an unrelated entry in the next tab's table.
        if (GUI.changed)
        {
            selectID = -1;
        }

        // Information area from y=75 down to the bottom edge. Each tab method opens its own group
        // starting at y=95, which leaves room for this box's caption.
        rect.Set(0, 75, Screen.width, Screen.height - 75);
        GUI.Box(rect, "Information");
        // There is no default case: a toolbarInt outside 0 to 9 draws only the two boxes and the
        // save button.
        switch (toolbarInt)
        {
            case (0): GameLevelUI(); break;
            case (1): PlayerInfoUI(); break;
            case (2): EnemyInfoUI(); break;
            case (3): TowerInfoUI(); break;
            case (4): WeaponModeUI(); break;
            case (5): WeaponInfoUI(); break;
            case (6): BaseDataUI(); break;
            case (7): BossInfoUI(); break;
            case (8): ProptyInfoUI(); break;
            case (9): AchieveInfoUI(); break;
        }

        //保存到Xml
        rect.Set(Screen.width - 150, 80, 130, 30);
        // This button is drawn after the tab body, at a fixed spot 150 px in from the right edge
        // and 80 px down, above the top-right corner of whichever tab is shown.
        if (GUI.Button(rect, "Save To Xml"))
        {
            // Only values already committed with a row's Save are in the tables at this point.
            // Text still sitting in an open edit form's buffers is not parsed here and is not
            // written to the XML.
            GameData.Instance = gameData;
            XMLControl.Instance.CreateXMLNow();
        }
    }


    /// <summary>
    /// Index of the selected entry in the current tab's table, or -1 when nothing is selected. The
    /// level tab computes it from the stored id, and every other tab uses the list position. Keyed
    /// tabs turn it into a string key. The base-data tab ignores it.
    /// </summary>
    int selectID = -1;
    #region 游戏关卡数据
    /// <summary>
    /// When true, the level detail panel shows text fields bound to levelStrs instead of the
    /// read-only summary label.
    /// </summary>
    bool levelEdit;
    /// <summary>
    /// One buffer for each editable level field, index 0 to 10, in the order the Edit button fills
    /// them: name, blood, NPC max count, boss id, the two refresh counts, the two refresh times and
    /// the three rewards.
    /// </summary>
    string[] levelStrs = new string[11];
    /// <summary>
    /// Text buffers for the enemy row being edited: index 0 holds the enemy id and index 1 the
    /// enemy level.
    /// </summary>
    string[] LenemyStrs = new string[2];
    /// <summary>
    /// Index of the enemy row currently shown as an edit form in the selected level, or -1 when
    /// none is. At most one row is edited at a time.
    /// </summary>
    int lenemyeditnum = -1;

    /// <summary>
    /// Text buffers for the tower row being edited: index 0 holds the tower id, and indexes 1, 2
    /// and 3 hold the x, y and z of its position.
    /// </summary>
    string[] LtowerStrs = new string[4];
    /// <summary>
    /// Index of the tower row shown as an edit form, or -1 when none is. It is kept in step with
    /// deletions in the tower loop.
    /// </summary>
    int ltowereditnum = -1;

    /// <summary>
    /// 编辑出兵点用
    /// </summary>
    int xyzEdit = -1;
    /// <summary>
    /// 编辑出兵点坐标用
    /// </summary>
    string xyz = string.Empty;
    #endregion
    /// <summary>
    /// 编辑条目用
    /// </summary>
    private Vector2 scrollPos2 = Vector2.zero;
    /// <summary>
    /// Draws the level tab: a list of levels on the left, and on the right the selected level's
    /// fields, its enemy list and its tower list. The left list, the detail panel and each sub-list
    /// keep their own edit state.
    /// </summary>
    void GameLevelUI()
    {
        // Outer group for the whole tab body, from y=95 down to the bottom edge. Every rect below
        // is relative to it until the final EndGroup.
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Level Name List");
        // Number of rows beyond ten. The list content starts 800 px tall, and each extra row adds
        // one 33 px step (a 30 px button plus a 3 px gap). With 14 levels, len is 4 and the
        // content is 800 + 4*33 = 932 px tall.
        int len = gameData.levelData.allLevelInfo.Count > 10 ? gameData.levelData.allLevelInfo.Count - 10 : 0;
        // The viewport is fixed at 250 by 800 px whatever the screen size. The last two arguments
        // keep the horizontal scrollbar hidden and always show the vertical one.
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.levelData.allLevelInfo.Count > 0)
        {
            for (int i = 0; i < gameData.levelData.allLevelInfo.Count; i++)
            {
                // Each button shows the stored id and name, and sits at i*33 inside the scroll
                // content.
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + gameData.levelData.allLevelInfo[i].id + "    Name:" + gameData.levelData.allLevelInfo[i].name))
                {
                    // The index comes from the stored id, not from i. A row whose id is 3 selects
                    // position 2, so level ids are expected to run 1, 2, 3 and so on in list order
                    // for the clicked row to be the one shown.
                    selectID = gameData.levelData.allLevelInfo[i].id - 1;
                    // The name buffer is refreshed, and the level, enemy and tower edit forms are
                    // all closed, so no form stays bound to the previously selected level.
                    levelStrs[0] = gameData.levelData.allLevelInfo[selectID].name;
                    lenemyeditnum = -1;
                    ltowereditnum = -1;
                    levelEdit = false;
                }
            }
        }
        // Add and Delete sit directly under the last row, at count*33 inside the scroll content,
        // so they move down as entries are added.
        rect.Set(0, gameData.levelData.allLevelInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            // The new entry is appended but not selected.
            gameData.levelData.AddEmptyData();
        }
        rect.Set(100, gameData.levelData.allLevelInfo.Count * 33, 100, 30);
        // GUI.Button is evaluated first, so the button is drawn even when the list is empty. The
        // count test only stops RemoveLast from running on an empty list.
        if (GUI.Button(rect, "Delete") && gameData.levelData.allLevelInfo.Count > 0)
        {
            gameData.levelData.RemoveLast();
            // Clears the selection when the removed last entry was the selected one. With 5 levels
            // and selectID 4, deleting leaves 4 entries, 4 <= 4 is true, and selectID becomes -1.
            if (gameData.levelData.allLevelInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();

        // The detail panel takes the remaining three quarters of the width, starting just right of
        // the list box.
        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Level Infomation");
        // Everything up to the matching EndGroup near the end of the method is positioned relative
        // to this panel. That EndGroup runs whether or not an entry is selected.
        GUI.BeginGroup(rect);
        if (selectID >= 0)
        {
            // Area of the read-only summary label, 500 by 250 px.
            rect.Set(10, 20, 500, 250);
            string str;
            // In view mode the fields are shown as one multi-line label. Edit copies each value
            // into levelStrs, and those strings are what the text fields change until Save.
            if (!levelEdit)
            {
                str = "ID : " + gameData.levelData.allLevelInfo[selectID].id;
                str += "    Name: " + gameData.levelData.allLevelInfo[selectID].name;
                str += "    BaseBlood: " + gameData.levelData.allLevelInfo[selectID].baseBlood;
                str += "\nNPCMaxCount: " + gameData.levelData.allLevelInfo[selectID].npcMaxCount;
                str += "    BossID: " + gameData.levelData.allLevelInfo[selectID].bossId;
                // The refresh count and refresh time are shown as ranges made from elements 0 and
                // 1, so each of these arrays must hold at least two values.
                str += "\nNpcRefreshCount: " + gameData.levelData.allLevelInfo[selectID].npcRefreshCount[0] + " - " + gameData.levelData.allLevelInfo[selectID].npcRefreshCount[1];
                str += "\nNpcRefreshTime: " + gameData.levelData.allLevelInfo[selectID].npcRefreshTime[0] + " - " + gameData.levelData.allLevelInfo[selectID].npcRefreshTime[1];
                str += "\nFWinReward: " + gameData.levelData.allLevelInfo[selectID].firstWinReward;
                str += "   SWinReward: " + gameData.levelData.allLevelInfo[selectID].secondWinReward;
                str += "   FailReward: " + gameData.levelData.allLevelInfo[selectID].failReward;
                GUI.Label(rect, str);

                // Edit sits to the right of the summary, at x=510. Save later takes the same spot
                // in edit mode.
                rect.Set(510, 30,80, 25);
                if (GUI.Button(rect, "Edit"))
                {
                    // Every field is copied into its buffer on the same click that turns on edit
                    // mode, so the first frame of the form already shows current values.
                    levelEdit = true;
                    levelStrs[0] = gameData.levelData.allLevelInfo[selectID].name;
                    // baseBlood is held as a string. An empty value appears as "0" in the box, and
                    // on Save the box text is stored back as it is, without parsing.
                    levelStrs[1] = gameData.levelData.allLevelInfo[selectID].baseBlood == string.Empty ? "0" : gameData.levelData.allLevelInfo[selectID].baseBlood;
                    levelStrs[2] = gameData.levelData.allLevelInfo[selectID].npcMaxCount.ToString();
                    levelStrs[3] = gameData.levelData.allLevelInfo[selectID].bossId.ToString();
                    levelStrs[4] = gameData.levelData.allLevelInfo[selectID].npcRefreshCount[0].ToString();
                    levelStrs[5] = gameData.levelData.allLevelInfo[selectID].npcRefreshCount[1].ToString();
                    levelStrs[6] = gameData.levelData.allLevelInfo[selectID].npcRefreshTime[0].ToString();
                    levelStrs[7] = gameData.levelData.allLevelInfo[selectID].npcRefreshTime[1].ToString();
                    levelStrs[8] = gameData.levelData.allLevelInfo[selectID].firstWinReward.ToString();
                    levelStrs[9] = gameData.levelData.allLevelInfo[selectID].secondWinReward.ToString();
                    levelStrs[10] = gameData.levelData.allLevelInfo[selectID].failReward.ToString();
                }
            }
            else
            {
                // The edit form is a grid of 100 px columns and 25 px rows. The id is only shown,
                // because the list selects levels by id and it is not editable here.
                rect.Set(10, 20, 100, 25);
                GUI.Label(rect, "ID:" + gameData.levelData.allLevelInfo[selectID].id);
                rect.Set(110, 20, 100, 25);
                GUI.Label(rect, "Name");
                rect.Set(210, 20, 100, 25);
                levelStrs[0] = GUI.TextField(rect, levelStrs[0]);
                rect.Set(310, 20, 100, 25);
                GUI.Label(rect, "Blood");
                rect.Set(410, 20, 100, 25);
                levelStrs[1] = GUI.TextField(rect, levelStrs[1]);

                rect.Set(10, 45, 100, 25);
                GUI.Label(rect, "NPCMaxCount");
                rect.Set(110, 45, 100, 25);
                levelStrs[2] = GUI.TextField(rect, levelStrs[2]);
                rect.Set(210, 45, 100, 25);
                GUI.Label(rect, "BossID");
                rect.Set(310, 45, 100, 25);
                levelStrs[3] = GUI.TextField(rect, levelStrs[3]);

                rect.Set(10, 70, 100, 25);
                GUI.Label(rect, "NPCRefreshCount");
                rect.Set(110, 70, 100, 25);
                levelStrs[4] = GUI.TextField(rect, levelStrs[4]);
                // A 15 px dash label separates the two bounds of the refresh count range, and the
                // same layout is used for refresh time on the next row.
                rect.Set(210, 70, 15, 25);
                GUI.Label(rect, "-");
                rect.Set(225, 70, 100, 25);
                levelStrs[5] = GUI.TextField(rect, levelStrs[5]);

                rect.Set(10, 95, 100, 25);
                GUI.Label(rect, "NPCRefreshTime");
                rect.Set(110, 95, 100, 25);
                levelStrs[6] = GUI.TextField(rect, levelStrs[6]);
                rect.Set(210, 95, 15, 25);
                GUI.Label(rect, "-");
                rect.Set(225, 95, 100, 25);
                levelStrs[7] = GUI.TextField(rect, levelStrs[7]);

                rect.Set(10, 120, 100, 25);
                GUI.Label(rect, "FWinReward");
                rect.Set(110, 120, 100, 25);
                levelStrs[8] = GUI.TextField(rect, levelStrs[8]);
                rect.Set(210, 120, 100, 25);
                GUI.Label(rect, "SWinReward");
                rect.Set(310, 120, 100, 25);
                levelStrs[9] = GUI.TextField(rect, levelStrs[9]);

                rect.Set(10, 145, 100, 25);
                GUI.Label(rect, "FailReward");
                rect.Set(110, 145, 100, 25);
                levelStrs[10] = GUI.TextField(rect, levelStrs[10]);



                rect.Set(510, 30, 80, 25);
                // Save writes the buffers back in field order and closes the form.
                if (GUI.Button(rect, "Save"))
                {
                    // Name and base blood are copied as text. The other fields go through
                    // int.Parse or double.Parse, which throw on empty or non-numeric text. An
                    // exception stops before levelEdit is cleared, so the form stays open, and any
                    // field assigned before the failing one keeps its new value.
                    gameData.levelData.allLevelInfo[selectID].name = levelStrs[0];
                    gameData.levelData.allLevelInfo[selectID].baseBlood = levelStrs[1];
                    gameData.levelData.allLevelInfo[selectID].npcMaxCount = int.Parse(levelStrs[2]);
                    // An empty BossID box is saved as -1 rather than failing to parse. The buffer
                    // itself is changed too, so -1 is what the box shows if the form remains open.
                    if (levelStrs[3] == string.Empty)
                    {
                        levelStrs[3] = "-1";
                    }
                    gameData.levelData.allLevelInfo[selectID].bossId = int.Parse(levelStrs[3]);
                    gameData.levelData.allLevelInfo[selectID].npcRefreshCount[0] = int.Parse(levelStrs[4]);
                    gameData.levelData.allLevelInfo[selectID].npcRefreshCount[1] = int.Parse(levelStrs[5]);
                    gameData.levelData.allLevelInfo[selectID].npcRefreshTime[0] = int.Parse(levelStrs[6]);
                    gameData.levelData.allLevelInfo[selectID].npcRefreshTime[1] = int.Parse(levelStrs[7]);
                    // The three reward values are parsed as double, while the counts and times
                    // above are parsed as int.
                    gameData.levelData.allLevelInfo[selectID].firstWinReward = double.Parse(levelStrs[8]);
                    gameData.levelData.allLevelInfo[selectID].secondWinReward = double.Parse(levelStrs[9]);
                    gameData.levelData.allLevelInfo[selectID].failReward = double.Parse(levelStrs[10]);
                    levelEdit = false;
                }
                rect.Set(510, 60, 80, 25);
                // Cancel only leaves edit mode. The buffers keep the typed text, but the next Edit
                // press overwrites all of them.
                if (GUI.Button(rect, "Cancel"))
                {
                    levelEdit = false;
                }
            }

            // The enemy list starts at y=170 in the panel, below the summary or the edit form.
            rect.Set(10, 170, 200, 25);
            GUI.Label(rect, "EnemyList : ");
            // Enemy rows are 25 px apart inside an 80 px group with no scroll view. The group
            // clips anything below y=80, including the Add button at count*25.
            rect.Set(20, 195, 600, 80);
            GUI.BeginGroup(rect);
            for (int i = 0; i < gameData.levelData.allLevelInfo[selectID].enemyDataLists.Count; i++)
            {
                // A row is drawn as an edit form only when its index equals lenemyeditnum. Every
                // other row shows the id and level labels with Edit and Delete buttons.
                if (lenemyeditnum != i)
                {
                    rect.Set(0, 0 + i * 25, 150, 25);
                    GUI.Label(rect, "ID: " + gameData.levelData.allLevelInfo[selectID].enemyDataLists[i].enemyId);
                    rect.Set(155, 0 + i * 25, 200, 25);
                    GUI.Label(rect, "Level: " + gameData.levelData.allLevelInfo[selectID].enemyDataLists[i].enemyLevel);
                    rect.Set(400, i * 25, 80, 25);
                    if (GUI.Button(rect, "Edit"))
                    {
                        // Pressing Edit on another row moves the form there and overwrites both
                        // buffers, so any unsaved text in the previously open row is lost.
                        lenemyeditnum = i;
                        LenemyStrs[0] = gameData.levelData.allLevelInfo[selectID].enemyDataLists[i].enemyId.ToString();
                        LenemyStrs[1] = gameData.levelData.allLevelInfo[selectID].enemyDataLists[i].enemyLevel.ToString();
                    }
                    rect.Set(485, i * 25, 80, 25);
                    if (GUI.Button(rect, "Delete"))
                    {
                        // Deleting here changes the list while the for loop is still running over
                        // it. The rest of the loop reads Count again, so rows after i move up by
                        // one in the same pass; an open form below moves up with its row.
                        gameData.levelData.DeleteEmptyEnemy(selectID, i);
                        if (i < lenemyeditnum)
                        {
                            lenemyeditnum--;
                        }
                    }
                }
                else
                {
                    // The edit form keeps the row's 25 px slot and puts Save and Cancel where Edit
                    // and Delete were.
                    rect.Set(0, 0 + i * 25, 55, 25);
                    GUI.Label(rect, "ID: ");
                    rect.Set(55, i * 25, 100, 25);
                    LenemyStrs[0] = GUI.TextField(rect, LenemyStrs[0]);
                    rect.Set(160, 0 + i * 25, 100, 25);
                    GUI.Label(rect, "Level: ");
                    rect.Set(260, i * 25, 100, 25);
                    LenemyStrs[1] = GUI.TextField(rect, LenemyStrs[1]);
                    rect.Set(400, i * 25, 80, 25);
                    if (GUI.Button(rect, "Save"))
                    {
                        // lenemyeditnum is cleared after parsing. If parsing throws, the form
                        // stays open with what was typed, and enemyId may already be updated
                        // while enemyLevel is not.
                        gameData.levelData.allLevelInfo[selectID].enemyDataLists[i].enemyId = int.Parse(LenemyStrs[0]);
                        gameData.levelData.allLevelInfo[selectID].enemyDataLists[i].enemyLevel = int.Parse(LenemyStrs[1]);
                        lenemyeditnum = -1;
                    }
                    rect.Set(490, i * 25, 80, 25);
                    if (GUI.Button(rect, "Cancel"))
                    {
                        lenemyeditnum = -1;
                    }
                }
            }
            // The Add button is positioned after the last enemy row, relative to the enemy group.
            rect.Set(10, 0 + gameData.levelData.allLevelInfo[selectID].enemyDataLists.Count * 25, 300, 20);
            if (GUI.Button(rect, "Add"))
            {
                // AddEmptyEnemy gets the level index. This is the same selectID used to read
                // enemyDataLists above.
                gameData.levelData.AddEmptyEnemy(selectID);
            }
            GUI.EndGroup();

            // The tower list starts at y=275, with 200 px of scrollable space below its caption.
            rect.Set(10, 275, 200, 25);
            GUI.Label(rect, "TowerList : ");
            rect.Set(20, 300, 600, 200);
            GUI.BeginGroup(rect);
            rect.Set(0, 0, 600, 200);
            // The content height is one 25 px row per tower plus one row for Add. With 10 towers
            // it is 25 + 250 = 275 px in a 200 px viewport, so the list scrolls. scrollPos2 is
            // shared by every level.
            scrollPos2 = GUI.BeginScrollView(rect, scrollPos2, new Rect(0, 0, 580, 25 + gameData.levelData.allLevelInfo[selectID].allTowerData.Count * 25));
            for (int i = 0; i < gameData.levelData.allLevelInfo[selectID].allTowerData.Count; i++)
            {
                if (ltowereditnum != i)
                {
                    rect.Set(0, 0 + i * 25, 150, 25);
                    GUI.Label(rect, "ID: " + gameData.levelData.allLevelInfo[selectID].allTowerData[i].towerid);
                    rect.Set(155, 0 + i * 25, 200, 25);
                    GUI.Label(rect, "Position: " + gameData.levelData.allLevelInfo[selectID].allTowerData[i].position.ToString());
                    rect.Set(400, i * 25, 80, 25);
                    if (GUI.Button(rect, "Edit"))
                    {
                        ltowereditnum = i;
                        // The position is split into x, y and z buffers. Save rebuilds it from all
                        // three.
                        LtowerStrs[0] = gameData.levelData.allLevelInfo[selectID].allTowerData[i].towerid.ToString();
                        LtowerStrs[1] = gameData.levelData.allLevelInfo[selectID].allTowerData[i].position.x.ToString();
                        LtowerStrs[2] = gameData.levelData.allLevelInfo[selectID].allTowerData[i].position.y.ToString();
                        LtowerStrs[3] = gameData.levelData.allLevelInfo[selectID].allTowerData[i].position.z.ToString();
                    }
                    // Delete sits at x=482, two pixels right of the enemy list's Delete, and the
                    // tower edit form's Cancel uses x=490.
                    rect.Set(482, i * 25, 80, 25);
                    if (GUI.Button(rect, "Delete"))
                    {
                        // RemoveAt runs inside the loop over the same list. Later rows move up and
                        // are drawn at the next index in this pass, because the loop condition
                        // reads Count again. An open form below moves up with its row.
                        gameData.levelData.allLevelInfo[selectID].allTowerData.RemoveAt(i);
                        if (i < ltowereditnum)
                        {
                            ltowereditnum--;
                        }
                    }
                }
                else
                {
                    rect.Set(0, 0 + i * 25, 55, 25);
                    GUI.Label(rect, "ID: ");
                    // The tower edit fields are 50 px wide so that the id and three coordinates
                    // fit on one 25 px row before the Save button at x=400.
                    rect.Set(55, i * 25, 50, 25);
                    LtowerStrs[0] = GUI.TextField(rect, LtowerStrs[0]);
                    rect.Set(110, 0 + i * 25, 70, 25);
                    GUI.Label(rect, "Position: x");
                    rect.Set(180, i * 25, 50, 25);
                    LtowerStrs[1] = GUI.TextField(rect, LtowerStrs[1]);
                    rect.Set(230, 0 + i * 25, 10, 25);
                    GUI.Label(rect, "y");
                    rect.Set(240, i * 25, 50, 25);
                    LtowerStrs[2] = GUI.TextField(rect, LtowerStrs[2]);
                    rect.Set(290, 0 + i * 25, 10, 25);
                    GUI.Label(rect, "z");
                    rect.Set(300, i * 25, 50, 25);
                    LtowerStrs[3] = GUI.TextField(rect, LtowerStrs[3]);
                    rect.Set(400, i * 25, 80, 25);
                    if (GUI.Button(rect, "Save"))
                    {
                        gameData.levelData.allLevelInfo[selectID].allTowerData[i].towerid = int.Parse(LtowerStrs[0]);
                        // The position is rebuilt from three doubles as a newTransform.Vector3,
                        // not UnityEngine's Vector3. If any coordinate fails to parse, towerid may
                        // already be saved, position stays unchanged and the form stays open.
                        gameData.levelData.allLevelInfo[selectID].allTowerData[i].position = new newTransform.Vector3(double.Parse(LtowerStrs[1]), double.Parse(LtowerStrs[2]), double.Parse(LtowerStrs[3]));
                        ltowereditnum = -1;
                    }
                    rect.Set(490, i * 25, 80, 25);
                    if (GUI.Button(rect, "Cancel"))
                    {
                        ltowereditnum = -1;
                    }
                }
            }
            // The Add button fills the extra 25 px row counted in the scroll content height above.
            rect.Set(10, 0 + gameData.levelData.allLevelInfo[selectID].allTowerData.Count * 25, 300, 20);
            if (GUI.Button(rect, "Add"))
            {
                // The new tower entry is added to the selected level through the data class,
                // whereas tower deletion above removes from the list directly.
                gameData.levelData.AddEmptyTowerData(selectID);
            }
            // The scroll view is closed before its enclosing group, which matches the order in
            // which they were opened above.
            GUI.EndScrollView();
            GUI.EndGroup();
        }
        // Closes the detail panel group opened after the list. It pairs with the BeginGroup on the
        // panel rect and runs whether or not a level is selected.
        GUI.EndGroup();

        // Closes the outer tab group opened at the top of the method. Every Begin call in this
        // method has a matching End, and they are closed in reverse order.
        GUI.EndGroup();
    }
#region 玩家数据
    /// <summary>
    /// Index of the entry shown as an edit form within the selected player group, or -1 when none
    /// is. Selecting a group resets it.
    /// </summary>
    private int editNum = -1;
    /// <summary>
    /// Scroll offset of the right-hand panel that lists the selected group's entries.
    /// </summary>
    private Vector2 playerScrollPos = Vector2.zero;
    /// <summary>
    /// Scroll offset inside the open edit form. It is shared by whichever entry is being edited, so
    /// moving to another entry keeps the previous offset.
    /// </summary>
    private Vector2 playerScrollPos2 = Vector2.zero;
    /// <summary>
    /// One buffer for each editable player field, 0 to 14, filled by Edit in the order name, level,
    /// move speed, attack area, power, blood, weapon, rock value, show CD, create CD, picture name,
    /// consume, defence, shoot speed and weapon count.
    /// </summary>
    string[] playerStrs = new string[15];
    /// <summary>
    /// Draws the player tab. allPlayerInfo is counted as a whole for the left list, and it is
    /// indexed by the string key selectID.ToString() to get the list of entries in one group. The
    /// left side therefore chooses a group, and the right side shows and edits that group's
    /// entries.
    /// </summary>
    void PlayerInfoUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Level Name List");
        // Same overflow rule as the level list: content grows by 33 px for each group beyond ten.
        int len = gameData.playerData.allPlayerInfo.Count > 10 ? gameData.playerData.allPlayerInfo.Count - 10 : 0;
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.playerData.allPlayerInfo.Count > 0)
        {
            for (int i = 0; i < gameData.playerData.allPlayerInfo.Count; i++)
            {
                // Buttons are labelled with their position, which is also the key used below.
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + i))
                {
                    // Here selectID is the list position itself. It is turned into the string key
                    // selectID.ToString() when the group's entries are read, so group keys are
                    // expected to be "0", "1", and so on. An open entry form is closed.
                    selectID = i;
                    editNum = -1;
                }
            }
        }
        rect.Set(0, gameData.playerData.allPlayerInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            // AddEmptyData adds a new group at the collection level. Entries are added inside a
            // group with the Add button in the right panel.
            gameData.playerData.AddEmptyData();
        }
        rect.Set(100, gameData.playerData.allPlayerInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Delete") && gameData.playerData.allPlayerInfo.Count > 0)
        {
            gameData.playerData.RemoveLast();
            // With selectID 3 and four groups, deleting the last group leaves 3, so 3 <= 3 clears
            // the selection.
            if (gameData.playerData.allPlayerInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Player Infomation");
        GUI.BeginGroup(rect);
        // The right panel is drawn only when a group is selected.
        if (selectID > -1)
        {
            // The content height grows by one 103 px entry per entry over the base 800, so the
            // last entry and the Add/Delete buttons below it can be scrolled to.
            playerScrollPos = GUI.BeginScrollView(new Rect(0, 0, 800, 800), playerScrollPos, new Rect(0, 0, 230, 800 + gameData.playerData.allPlayerInfo[selectID.ToString()].Count * 103), false, true);

            for (int i = 0; i < gameData.playerData.allPlayerInfo[selectID.ToString()].Count; i++)
            {
                // Each entry gets a 650 by 100 px box, stepping 103 px down from y=25. The nested
                // group makes the picture, label and form coordinates relative to the entry box.
                rect.Set(5, 25 + i * 103, 650, 100);
                GUI.Box(rect, string.Empty);
                GUI.BeginGroup(rect);
                rect.Set(2, 10, 80, 80);
                // The picture is loaded from Textures/Player/ plus the entry's pictureName on
                // every GUI call. The as cast yields null when nothing loads or the asset is not a
                // Texture.
                GUI.Box(rect, Resources.Load("Textures/Player/" + gameData.playerData.allPlayerInfo[selectID.ToString()][i].pictureName, typeof(Texture)) as Texture);
                // editNum is an index within the selected group, not a group id, so choosing a
                // group closes the form.
                if (editNum != i)
                {
                    // In view mode, the summary occupies the area right of the 80 px picture, with
                    // Edit at x=387.
                    rect.Set(85, 2, 300, 95);
                    string str = string.Empty;
                    str += "ID: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].id;
                    str += "    Name: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].name;
                    str += "    Level: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].level;
                    str += "    MoveSpeed: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].moveSpeed;
                    str += "\nAttackArea: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].attackArea;
                    str += "    Power: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].power;
                    str += "    Blood: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].blood;
                    str += "    Weapon: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].weapon;
                    str += "\nRockValue: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].rockValue;
                    str += "\t   ShowCD: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].showCD;
                    str += "    CreateCD: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].createCD;
                    str += "    PictureName: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].pictureName;
                    str += "\nConsume: " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].consume;
                    str += "    Defense; " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].defence;
                    str += "    ShootSpeed; " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].shootSpeed;
                    str += "    weaponCount; " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].wCount;
                    GUI.Label(rect, str);

                    rect.Set(387, 5, 50, 20);
                    if (GUI.Button(rect, "Edit"))
                    {
                     // Edit closes any other entry's form implicitly, because editNum can hold
                     // only one index, and it refills every buffer from this entry.
                     editNum = i;
                        playerStrs[0] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].name;
                        playerStrs[1] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].level.ToString();
                        playerStrs[2] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].moveSpeed.ToString();
                        playerStrs[3] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].attackArea.ToString();
                        playerStrs[4] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].power.ToString();
                        playerStrs[5] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].blood.ToString();
                        playerStrs[6] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].weapon.ToString();
                        playerStrs[7] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].rockValue.ToString();
                        playerStrs[8] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].showCD.ToString();
                        playerStrs[9] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].createCD.ToString();
                        playerStrs[10] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].pictureName.ToString();
                        playerStrs[11] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].consume.ToString();
                        playerStrs[12] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].defence.ToString();
                        playerStrs[13] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].shootSpeed.ToString();
                        playerStrs[14] = gameData.playerData.allPlayerInfo[selectID.ToString()][i].wCount.ToString();
                    }
                }
                else
                {
                    // The edit form is a scroll view over the whole entry box. Its 580 by 250 px
                    // content holds eight 20 px rows from y=2 to y=162, which is more than the 100
                    // px box shows, so the lower fields are reached by scrolling.
                    playerScrollPos2 = GUI.BeginScrollView(new Rect(0, 0, 600, 100), playerScrollPos2, new Rect(0, 0, 580, 250), false, true);
                    rect.Set(85, 2, 200, 20);
                    GUI.Label(rect, "ID : " + gameData.playerData.allPlayerInfo[selectID.ToString()][i].id);
                    rect.Set(285, 2, 100, 20);
                    GUI.Label(rect, "Name: ");
                    rect.Set(385, 2, 100, 20);
                    playerStrs[0] = GUI.TextField(rect, playerStrs[0]);
                    rect.Set(85, 22, 100, 20);
                    GUI.Label(rect, "Level : ");
                    rect.Set(185, 22, 100, 20);
                    playerStrs[1] = GUI.TextField(rect, playerStrs[1]);
                    rect.Set(285, 22, 100, 20);
                    GUI.Label(rect, "MoveSpeed: ");
                    rect.Set(385, 22, 100, 20);
                    playerStrs[2] = GUI.TextField(rect, playerStrs[2]);
                    rect.Set(85, 42, 100, 20);
                    GUI.Label(rect, "AttackArea : ");
                    rect.Set(185, 42, 100, 20);
                    playerStrs[3] = GUI.TextField(rect, playerStrs[3]);
                    rect.Set(285, 42, 100, 20);
                    GUI.Label(rect, "Power: ");
                    rect.Set(385, 42, 100, 20);
                    playerStrs[4] = GUI.TextField(rect, playerStrs[4]);
                    rect.Set(85, 62, 100, 20);
                    GUI.Label(rect, "Blood : ");
                    rect.Set(185, 62, 100, 20);
                    playerStrs[5] = GUI.TextField(rect, playerStrs[5]);
                    rect.Set(285, 62, 100, 20);
                    GUI.Label(rect, "Weapon: ");
                    rect.Set(385, 62, 100, 20);
                    playerStrs[6] = GUI.TextField(rect, playerStrs[6]);
                    rect.Set(85, 82, 100, 20);
                    GUI.Label(rect, "RockValue : ");
                    rect.Set(185, 82, 100, 20);
                    playerStrs[7] = GUI.TextField(rect, playerStrs[7]);
                    rect.Set(285, 82, 100, 20);
                    GUI.Label(rect, "ShowCD: ");
                    rect.Set(385, 82, 100, 20);
                    playerStrs[8] = GUI.TextField(rect, playerStrs[8]);
                    rect.Set(85, 102, 100, 20);
                    GUI.Label(rect, "CreateCD : ");
                    rect.Set(185, 102, 100, 20);
                    playerStrs[9] = GUI.TextField(rect, playerStrs[9]);
                    rect.Set(285, 102, 100, 20);
                    GUI.Label(rect, "PictureName: ");
                    rect.Set(385, 102, 100, 20);
                    playerStrs[10] = GUI.TextField(rect, playerStrs[10]);
                    rect.Set(85, 122, 100, 20);
                    GUI.Label(rect, "Consume: ");
                    rect.Set(185, 122, 100, 20);
                    playerStrs[11] = GUI.TextField(rect, playerStrs[11]);
                    rect.Set(285, 122, 100, 20);
                    GUI.Label(rect, "Defense: ");
                    rect.Set(385, 122, 100, 20);
                    playerStrs[12] = GUI.TextField(rect, playerStrs[12]);
                    rect.Set(85, 142, 100, 20);
                    GUI.Label(rect, "ShootSpeed: ");
                    rect.Set(185, 142, 100, 20);
                    playerStrs[13] = GUI.TextField(rect, playerStrs[13]);
                    rect.Set(285, 142, 100, 20);
                    GUI.Label(rect, "WeaponCount: ");
                    rect.Set(385, 142, 100, 20);
                    playerStrs[14] = GUI.TextField(rect, playerStrs[14]);

                    // Save and Cancel are inside the inner scroll view, so they scroll with the
                    // fields.
                    rect.Set(495, 5, 50, 20);
                    if (GUI.Button(rect, "Save"))
                    {
                        // Name and picture name are copied as text. Level, weapon, rock value,
                        // consume and weapon count are parsed as int, and the other stats as
                        // double. Here too, a parse exception leaves editNum set, so the form
                        // stays open.
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].name = playerStrs[0];
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].level = int.Parse(playerStrs[1]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].moveSpeed = double.Parse(playerStrs[2]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].attackArea = double.Parse(playerStrs[3]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].power = double.Parse(playerStrs[4]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].blood = double.Parse(playerStrs[5]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].weapon = int.Parse(playerStrs[6]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].rockValue = int.Parse(playerStrs[7]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].showCD = double.Parse(playerStrs[8]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].createCD = double.Parse(playerStrs[9]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].pictureName = playerStrs[10];
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].consume = int.Parse(playerStrs[11]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].defence = double.Parse(playerStrs[12]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].shootSpeed = double.Parse(playerStrs[13]);
                        gameData.playerData.allPlayerInfo[selectID.ToString()][i].wCount = int.Parse(playerStrs[14]);

                        editNum = -1;
                    }
                    rect.Set(495, 30, 50, 20);
                    if (GUI.Button(rect, "Cancel"))
                    {
                        editNum = -1;
                    }
                    // The inner scroll view is opened only in the edit branch, and it is closed
                    // here inside that branch, before the entry group closes, so the Begin and End
                    // calls stay balanced.
                    GUI.EndScrollView();
                }
                GUI.EndGroup();
            }
            // Add and Delete sit just under the last entry box, at 28 + count*103.
            rect.Set(5, 28 + gameData.playerData.allPlayerInfo[selectID.ToString()].Count * 103, 80, 20);
            if (GUI.Button(rect, "Add"))
            {
                // AddNewPlayerInfo receives the group index, not a string key. How the index is
                // turned into a key is up to the data class.
                gameData.playerData.AddNewPlayerInfo(selectID);
            }
            rect.Set(90, 28 + gameData.playerData.allPlayerInfo[selectID.ToString()].Count * 103, 80, 20);
            // The count test runs after the button is drawn, so Delete is still shown for an empty
            // group but does nothing there.
            if (GUI.Button(rect, "Delete") && gameData.playerData.allPlayerInfo[selectID.ToString()].Count > 0)
            {
                gameData.playerData.RemovePlayerInfo(selectID);
            }
            // Closes the right-panel scroll view opened with playerScrollPos.
            GUI.EndScrollView();
        }
        GUI.EndGroup();

        // Closes the outer tab group. The EndGroup above it closes the detail panel.
        GUI.EndGroup();
    }
#endregion
#region 敌人数据
    /// <summary>
    /// Index of the enemy entry shown as an edit form within the selected enemy group, or -1 when
    /// none is.
    /// </summary>
    private int enemyeditNum = -1;
    /// <summary>
    /// Scroll offset of the right-hand enemy entry list.
    /// </summary>
    private Vector2 enemyScrollPos = Vector2.zero;
    /// <summary>
    /// Scroll offset inside the open enemy edit form. It is shared by whichever entry is being
    /// edited.
    /// </summary>
    private Vector2 enemyScrollPos2 = Vector2.zero;
    /// <summary>
    /// Thirteen buffers, filled by Edit in the order name, level, move speed, attack area, power,
    /// blood, weapon, picture name, shoot speed, defense, weapon count, reward and reward diamond.
    /// </summary>
    string[] enemyStrs = new string[13];
    /// <summary>
    /// Draws the enemy tab. It has the same two-level layout as the player tab: the left list picks
    /// a group by position, and the right panel reads allEnemyInfo by the key selectID.ToString()
    /// and edits one entry of that group at a time.
    /// </summary>
    void EnemyInfoUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Level Name List");
        int len = gameData.enemyData.allEnemyInfo.Count > 10 ? gameData.enemyData.allEnemyInfo.Count - 10 : 0;
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.enemyData.allEnemyInfo.Count > 0)
        {
            for (int i = 0; i < gameData.enemyData.allEnemyInfo.Count; i++)
            {
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + i))
                {
                    // Choosing a group closes any open entry form, because enemyeditNum is an
                    // index within a group.
                    selectID = i;
                    enemyeditNum = -1;
                }
            }
        }
        rect.Set(0, gameData.enemyData.allEnemyInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            // A new group is appended, and it is not selected.
            gameData.enemyData.AddEmptyData();
        }
        rect.Set(100, gameData.enemyData.allEnemyInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Delete") && gameData.enemyData.allEnemyInfo.Count > 0)
        {
            gameData.enemyData.RemoveLast();
            if (gameData.enemyData.allEnemyInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Enemy Infomation");
        GUI.BeginGroup(rect);
        if (selectID > -1)
        {
            // This reuses len for the right panel. The content grows by 110 px for each entry
            // beyond six. With 9 entries, len is 3 and the height is 800 + 330 = 1130 px.
            len = gameData.enemyData.allEnemyInfo[selectID.ToString()].Count > 6 ? gameData.enemyData.allEnemyInfo[selectID.ToString()].Count - 6 : 0;
            enemyScrollPos = GUI.BeginScrollView(new Rect(0, 0, 800, 800), enemyScrollPos, new Rect(0, 0, 230, 800 + len * 110), false, true);
            for (int i = 0; i < gameData.enemyData.allEnemyInfo[selectID.ToString()].Count; i++)
            {
                rect.Set(5, 25 + i * 103, 650, 100);
                GUI.Box(rect, string.Empty);
                GUI.BeginGroup(rect);
                rect.Set(2, 10, 80, 80);
                // Enemy pictures are loaded from Textures/Enemy/ plus pictureName. The as cast
                // gives null for a missing or non-texture asset.
                GUI.Box(rect, Resources.Load("Textures/Enemy/" + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].pictureName, typeof(Texture)) as Texture);
                if (enemyeditNum != i)
                {
                    rect.Set(85, 2, 300, 95);
                    string str = string.Empty;
                    str += "ID: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].id;
                    str += "    Name: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].name;
                    str += "    Level: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].level;
                    str += "    MoveSpeed: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].moveSpeed;
                    str += "\nAttackArea: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].attackArea;
                    str += "    Power: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].power;
                    str += "    Blood: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].blood;
                    str += "\nWeapon: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].weapon;
                    str += "    PictureName: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].pictureName;
                    str += "    ShootSpeed: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].shootSpeed;
                    str += "    Defense: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].defense;
                    str += "\nWeaponCount: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].wCount;
                    str += "    Reward: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].reward;
                    str += "    RewardDiamond: " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].rewardDiamond;
                    GUI.Label(rect, str);

                    rect.Set(387, 5, 50, 20);
                    if (GUI.Button(rect, "Edit"))
                    {
                        // The edit index is set together with the buffers, so the form opens on
                        // the next GUI call with this entry's values.
                        enemyeditNum = i;
                        enemyStrs[0] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].name;
                        enemyStrs[1] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].level.ToString();
                        enemyStrs[2] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].moveSpeed.ToString();
                        enemyStrs[3] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].attackArea.ToString();
                        enemyStrs[4] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].power.ToString();
                        enemyStrs[5] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].blood.ToString();
                        enemyStrs[6] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].weapon.ToString();
                        enemyStrs[7] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].pictureName.ToString();
                        enemyStrs[8] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].shootSpeed.ToString();
                        enemyStrs[9] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].defense.ToString();
                        enemyStrs[10] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].wCount.ToString();
                        enemyStrs[11] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].reward.ToString();
                        enemyStrs[12] = gameData.enemyData.allEnemyInfo[selectID.ToString()][i].rewardDiamond.ToString();
                    }
                }
                else
                {
                    // The edit form content is 150 px tall and holds seven rows from y=2 to y=122,
                    // inside the 100 px entry box.
                    enemyScrollPos2 = GUI.BeginScrollView(new Rect(0, 0, 600, 100), enemyScrollPos2, new Rect(0, 0, 580, 150), false, true);
                    rect.Set(85, 2, 200, 20);
                    GUI.Label(rect, "ID : " + gameData.enemyData.allEnemyInfo[selectID.ToString()][i].id);
                    rect.Set(285, 2, 100, 20);
                    GUI.Label(rect, "Name: ");
                    rect.Set(385, 2, 100, 20);
                    enemyStrs[0] = GUI.TextField(rect, enemyStrs[0]);
                    rect.Set(85, 22, 100, 20);
                    GUI.Label(rect, "Level : ");
                    rect.Set(185, 22, 100, 20);
                    enemyStrs[1] = GUI.TextField(rect, enemyStrs[1]);
                    rect.Set(285, 22, 100, 20);
                    GUI.Label(rect, "MoveSpeed: ");
                    rect.Set(385, 22, 100, 20);
                    enemyStrs[2] = GUI.TextField(rect, enemyStrs[2]);
                    rect.Set(85, 42, 100, 20);
                    GUI.Label(rect, "AttackArea : ");
                    rect.Set(185, 42, 100, 20);
                    enemyStrs[3] = GUI.TextField(rect, enemyStrs[3]);
                    rect.Set(285, 42, 100, 20);
                    GUI.Label(rect, "Power: ");
                    rect.Set(385, 42, 100, 20);
                    enemyStrs[4] = GUI.TextField(rect, enemyStrs[4]);
                    rect.Set(85, 62, 100, 20);
                    GUI.Label(rect, "Blood : ");
                    rect.Set(185, 62, 100, 20);
                    enemyStrs[5] = GUI.TextField(rect, enemyStrs[5]);
                    rect.Set(285, 62, 100, 20);
                    GUI.Label(rect, "Weapon: ");
                    rect.Set(385, 62, 100, 20);
                    enemyStrs[6] = GUI.TextField(rect, enemyStrs[6]);
                    rect.Set(85, 82, 100, 20);
                    GUI.Label(rect, "PictureName : ");
                    rect.Set(185, 82, 100, 20);
                    enemyStrs[7] = GUI.TextField(rect, enemyStrs[7]);
                    rect.Set(285, 82, 100, 20);
                    GUI.Label(rect, "ShootSpeed : ");
                    rect.Set(385, 82, 100, 20);
                    enemyStrs[8] = GUI.TextField(rect, enemyStrs[8]);
                    rect.Set(85, 102, 100, 20);
                    GUI.Label(rect, "Defense : ");
                    rect.Set(185, 102, 100, 20);
                    enemyStrs[9] = GUI.TextField(rect, enemyStrs[9]);
                    rect.Set(285, 102, 100, 20);
                    GUI.Label(rect, "WeaponCount : ");
                    rect.Set(385, 102, 100, 20);
                    enemyStrs[10] = GUI.TextField(rect, enemyStrs[10]);
                    rect.Set(85, 122, 100, 20);
                    GUI.Label(rect, "Reward : ");
                    rect.Set(185, 122, 100, 20);
                    enemyStrs[11] = GUI.TextField(rect, enemyStrs[11]);
                    rect.Set(285, 122, 100, 20);
                    GUI.Label(rect, "RewardDiamond : ");
                    rect.Set(385, 122, 100, 20);
                    enemyStrs[12] = GUI.TextField(rect, enemyStrs[12]);


                    rect.Set(495, 5, 50, 20);
                    if (GUI.Button(rect, "Save"))
                    {
                        // Name and picture name are copied as text. Level, weapon, weapon count,
                        // reward and reward diamond are parsed as int, and the rest as double.
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].name = enemyStrs[0];
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].level = int.Parse(enemyStrs[1]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].moveSpeed = double.Parse(enemyStrs[2]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].attackArea = double.Parse(enemyStrs[3]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].power = double.Parse(enemyStrs[4]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].blood = double.Parse(enemyStrs[5]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].weapon = int.Parse(enemyStrs[6]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].pictureName = enemyStrs[7];
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].shootSpeed = double.Parse(enemyStrs[8]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].defense = double.Parse(enemyStrs[9]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].wCount = int.Parse(enemyStrs[10]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].reward = int.Parse(enemyStrs[11]);
                        gameData.enemyData.allEnemyInfo[selectID.ToString()][i].rewardDiamond = int.Parse(enemyStrs[12]);
                        enemyeditNum = -1;
                    }
                    rect.Set(495, 30, 50, 20);
                    if (GUI.Button(rect, "Cancel"))
                    {
                        enemyeditNum = -1;
                    }
                    GUI.EndScrollView();
                }
                GUI.EndGroup();
            }
            // Add and Delete go below the last entry box, using the same 103 px stride as the
            // boxes.
            rect.Set(5, 28 + gameData.enemyData.allEnemyInfo[selectID.ToString()].Count * 103, 80, 20);
            if (GUI.Button(rect, "Add"))
            {
                // The group index is passed to AddNewEnemyInfo, which adds an entry to that group.
                gameData.enemyData.AddNewEnemyInfo(selectID);
            }
            rect.Set(90, 28 + gameData.enemyData.allEnemyInfo[selectID.ToString()].Count * 103, 80, 20);
            if (GUI.Button(rect, "Delete") && gameData.enemyData.allEnemyInfo[selectID.ToString()].Count > 0)
            {
                // RemoveEnemyInfo receives the group index. The count check above keeps it from
                // being called on an empty group.
                gameData.enemyData.RemoveEnemyInfo(selectID);
            }
            GUI.EndScrollView();
        }
        GUI.EndGroup();

        GUI.EndGroup();
    }
    #endregion
#region 塔数据
    /// <summary>
    /// Holds the selectID of the tower shown in edit mode, or -1, rather than a row index. The
    /// detail panel shows the form only while this value equals selectID.
    /// </summary>
    private int towereditNum = -1;
    /// <summary>
    /// Ten buffers, filled by Edit in the order name, power, attack area, weapon, blood, defense,
    /// shoot speed, weapon count, reward and reward diamond.
    /// </summary>
    string[] towerInfoStrs = new string[10];
    /// <summary>
    /// Draws the tower tab: a flat list of towers on the left, indexed by position, and a single
    /// detail panel on the right that switches between a summary and an edit form.
    /// </summary>
    void TowerInfoUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Level Name List");
        int len = gameData.towerData.allTowerInfo.Count > 10 ? gameData.towerData.allTowerInfo.Count - 10 : 0;
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.towerData.allTowerInfo.Count > 0)
        {
            for (int i = 0; i < gameData.towerData.allTowerInfo.Count; i++)
            {
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + gameData.towerData.allTowerInfo[i].id + " Name:" + gameData.towerData.allTowerInfo[i].name))
                {
                    // Selecting does not change towereditNum. Coming back to an entry whose form
                    // was left open shows the form again with the buffers as they were left,
                    // unless another entry's Edit has replaced them since.
                    selectID = i;
                }
            }
        }
        rect.Set(0, gameData.towerData.allTowerInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            gameData.towerData.AddEmptyData();
        }
        rect.Set(100, gameData.towerData.allTowerInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Delete") && gameData.towerData.allTowerInfo.Count > 0)
        {
            gameData.towerData.RemoveLast();
            if (gameData.towerData.allTowerInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Tower Infomation");
        GUI.BeginGroup(rect);
        // The panel draws nothing when no tower is selected.
        if (selectID != -1)
        {
            // The else-if below tests the opposite of this condition, so exactly one of the two
            // branches runs.
            if (towereditNum != selectID)
            {
                rect.Set(10, 25, 800, 800);
                string str = string.Empty;
                str += "ID : " + gameData.towerData.allTowerInfo[selectID].id;
                str += "\nName : " + gameData.towerData.allTowerInfo[selectID].name;
                str += "\nPower : " + gameData.towerData.allTowerInfo[selectID].power;
                str += "\nAttackArea : " + gameData.towerData.allTowerInfo[selectID].attackArea;
                str += "\nWeapon : " + gameData.towerData.allTowerInfo[selectID].weapon;
                str += "\nBlood : " + gameData.towerData.allTowerInfo[selectID].blood;
                str += "\nDefense : " + gameData.towerData.allTowerInfo[selectID].defense;
                str += "\nShootSpeed : " + gameData.towerData.allTowerInfo[selectID].shootSpeed;
                str += "\nWeaponCount : " + gameData.towerData.allTowerInfo[selectID].wCount;
                str += "\nReward : " + gameData.towerData.allTowerInfo[selectID].reward;
                str += "\nRewardDiamond : " + gameData.towerData.allTowerInfo[selectID].rewardDiamond;
                GUI.Label(rect, str);
                rect.Set(10, 295, 100, 100);
                // The tower picture is looked up by the tower's name under Textures/Tower/. A null
                // result passes the direct cast, but an asset that is not a Texture makes the cast
                // throw.
                GUI.Box(rect, (Texture)Resources.Load("Textures/Tower/" + gameData.towerData.allTowerInfo[selectID].name));

                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Edit"))
                {
                    towerInfoStrs[0] = gameData.towerData.allTowerInfo[selectID].name;
                    towerInfoStrs[1] = gameData.towerData.allTowerInfo[selectID].power.ToString();
                    towerInfoStrs[2] = gameData.towerData.allTowerInfo[selectID].attackArea.ToString();
                    towerInfoStrs[3] = gameData.towerData.allTowerInfo[selectID].weapon.ToString();
                    towerInfoStrs[4] = gameData.towerData.allTowerInfo[selectID].blood.ToString();
                    towerInfoStrs[5] = gameData.towerData.allTowerInfo[selectID].defense.ToString();
                    towerInfoStrs[6] = gameData.towerData.allTowerInfo[selectID].shootSpeed.ToString();
                    towerInfoStrs[7] = gameData.towerData.allTowerInfo[selectID].wCount.ToString();
                    towerInfoStrs[8] = gameData.towerData.allTowerInfo[selectID].reward.ToString();
                    towerInfoStrs[9] = gameData.towerData.allTowerInfo[selectID].rewardDiamond.ToString();

                    // The edit index is set after the buffers are filled, so the form's first draw
                    // shows the current values.
                    towereditNum = selectID;
                }
            }
            else if (towereditNum == selectID)
            {
                rect.Set(10, 25, 200, 25);
                GUI.Label(rect, "ID : " + gameData.towerData.allTowerInfo[selectID].id);
                rect.Set(10, 55, 100, 25);
                GUI.Label(rect, "Name : ");
                rect.Set(110, 55, 100, 25);
                towerInfoStrs[0] = GUI.TextField(rect, towerInfoStrs[0]);
                rect.Set(10, 85, 100, 25);
                GUI.Label(rect, "Power : ");
                rect.Set(110, 85, 100, 25);
                towerInfoStrs[1] = GUI.TextField(rect, towerInfoStrs[1]);
                rect.Set(10, 115, 100, 25);
                GUI.Label(rect, "AttackArea : ");
                rect.Set(110, 115, 100, 25);
                towerInfoStrs[2] = GUI.TextField(rect, towerInfoStrs[2]);
                rect.Set(10, 145, 100, 25);
                GUI.Label(rect, "Weapon : ");
                rect.Set(110, 145, 100, 25);
                towerInfoStrs[3] = GUI.TextField(rect, towerInfoStrs[3]);
                rect.Set(10, 175, 100, 25);
                GUI.Label(rect, "Blood : ");
                rect.Set(110, 175, 100, 25);
                towerInfoStrs[4] = GUI.TextField(rect, towerInfoStrs[4]);
                rect.Set(10, 205, 100, 25);
                GUI.Label(rect, "Defense : ");
                rect.Set(110, 205, 100, 25);
                towerInfoStrs[5] = GUI.TextField(rect, towerInfoStrs[5]);
                rect.Set(10, 235, 100, 25);
                GUI.Label(rect, "ShootSpeed : ");
                rect.Set(110, 235, 100, 25);
                towerInfoStrs[6] = GUI.TextField(rect, towerInfoStrs[6]);
                rect.Set(10, 265, 100, 25);
                GUI.Label(rect, "WeaponCount : ");
                rect.Set(110, 265, 100, 25);
                towerInfoStrs[7] = GUI.TextField(rect, towerInfoStrs[7]);
                rect.Set(10, 295, 100, 25);
                GUI.Label(rect, "Reward : ");
                rect.Set(110, 295, 100, 25);
                towerInfoStrs[8] = GUI.TextField(rect, towerInfoStrs[8]);
                rect.Set(10, 325, 100, 25);
                GUI.Label(rect, "RewardDiamond : ");
                rect.Set(110, 325, 100, 25);
                towerInfoStrs[9] = GUI.TextField(rect, towerInfoStrs[9]);
                // In edit mode the picture moves down to y=355, below the last text field. It is
                // still loaded by the stored name, not the name being typed.
                rect.Set(10, 355, 100, 100);
                GUI.Box(rect, (Texture)Resources.Load("Textures/Tower/" + gameData.towerData.allTowerInfo[selectID].name));
                
                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Save"))
                {
                    // Name is copied as text. Power, attack area and shoot speed are parsed as
                    // double, and weapon, blood, defense, weapon count, reward and reward diamond
                    // as int.
                    gameData.towerData.allTowerInfo[selectID].name = towerInfoStrs[0];
                    gameData.towerData.allTowerInfo[selectID].power = double.Parse(towerInfoStrs[1]);
                    gameData.towerData.allTowerInfo[selectID].attackArea = double.Parse(towerInfoStrs[2]);
                    gameData.towerData.allTowerInfo[selectID].weapon = int.Parse(towerInfoStrs[3]);
                    gameData.towerData.allTowerInfo[selectID].blood = int.Parse(towerInfoStrs[4]);
                    gameData.towerData.allTowerInfo[selectID].defense = int.Parse(towerInfoStrs[5]);
                    gameData.towerData.allTowerInfo[selectID].shootSpeed = double.Parse(towerInfoStrs[6]);
                    gameData.towerData.allTowerInfo[selectID].wCount = int.Parse(towerInfoStrs[7]);
                    gameData.towerData.allTowerInfo[selectID].reward = int.Parse(towerInfoStrs[8]);
                    gameData.towerData.allTowerInfo[selectID].rewardDiamond = int.Parse(towerInfoStrs[9]);
                    towereditNum = -1;
                }
                rect.Set(300, 60, 50, 30);
                if (GUI.Button(rect, "Cancel"))
                {
                    // Cancel returns to the summary. The stored tower is unchanged.
                    towereditNum = -1;
                }
            }
        }
        GUI.EndGroup();

        GUI.EndGroup();
    }
#endregion
#region 怪物界面
    /// <summary>
    /// Holds the selectID of the boss in edit mode, or -1. The detail panel shows the form while
    /// this value equals selectID.
    /// </summary>
    private int bosseditNum = -1;
    /// <summary>
    /// Eleven buffers in the order name, power, area, weapon, blood, defense, shoot speed, count,
    /// wave number, reward and reward diamond.
    /// </summary>
    string[] bossInfoStrs = new string[11];
    /// <summary>
    /// Draws the boss tab with the same flat list and single detail panel as the tower tab, plus a
    /// wave number field.
    /// </summary>
    void BossInfoUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Level Name List");
        int len = gameData.bossData.allBossInfo.Count > 10 ? gameData.bossData.allBossInfo.Count - 10 : 0;
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.bossData.allBossInfo.Count > 0)
        {
            for (int i = 0; i < gameData.bossData.allBossInfo.Count; i++)
            {
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + gameData.bossData.allBossInfo[i].id + " Name:" + gameData.bossData.allBossInfo[i].name))
                {
                    // Selecting a boss leaves bosseditNum unchanged, so an entry whose form was
                    // left open reopens in edit mode.
                    selectID = i;
                }
            }
        }
        rect.Set(0, gameData.bossData.allBossInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            gameData.bossData.AddEmptyData();
        }
        rect.Set(100, gameData.bossData.allBossInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Delete") && gameData.bossData.allBossInfo.Count > 0)
        {
            gameData.bossData.RemoveLast();
            if (gameData.bossData.allBossInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Boss Infomation");
        GUI.BeginGroup(rect);
        if (selectID != -1)
        {
            if (bosseditNum != selectID)
            {
                rect.Set(10, 25, 800, 800);
                string str = string.Empty;
                str += "ID : " + gameData.bossData.allBossInfo[selectID].id;
                str += "\nName : " + gameData.bossData.allBossInfo[selectID].name;
                str += "\nPower : " + gameData.bossData.allBossInfo[selectID].power;
                // The stored field area is shown with the caption AttackArea, and count is shown
                // as WeaponCount a few lines below.
                str += "\nAttackArea : " + gameData.bossData.allBossInfo[selectID].area;
                str += "\nWeapon : " + gameData.bossData.allBossInfo[selectID].weapon;
                str += "\nBlood : " + gameData.bossData.allBossInfo[selectID].blood;
                str += "\nDefense : " + gameData.bossData.allBossInfo[selectID].defense;
                str += "\nShootSpeed : " + gameData.bossData.allBossInfo[selectID].shootSpeed;
                str += "\nWeaponCount : " + gameData.bossData.allBossInfo[selectID].count;
                str += "\nWaveNum : " + gameData.bossData.allBossInfo[selectID].waveNum;
                str += "\nReward : " + gameData.bossData.allBossInfo[selectID].reward;
                str += "\nRewardDiamond : " + gameData.bossData.allBossInfo[selectID].rewardDiamond;
                GUI.Label(rect, str);
                rect.Set(10, 295, 100, 100);
                // The boss picture is looked up by name under Textures/Boss/, with the same direct
                // cast used in the tower tab.
                GUI.Box(rect, (Texture)Resources.Load("Textures/Boss/" + gameData.bossData.allBossInfo[selectID].name));

                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Edit"))
                {
                    bossInfoStrs[0] = gameData.bossData.allBossInfo[selectID].name;
                    bossInfoStrs[1] = gameData.bossData.allBossInfo[selectID].power.ToString();
                    bossInfoStrs[2] = gameData.bossData.allBossInfo[selectID].area.ToString();
                    bossInfoStrs[3] = gameData.bossData.allBossInfo[selectID].weapon.ToString();
                    bossInfoStrs[4] = gameData.bossData.allBossInfo[selectID].blood.ToString();
                    bossInfoStrs[5] = gameData.bossData.allBossInfo[selectID].defense.ToString();
                    bossInfoStrs[6] = gameData.bossData.allBossInfo[selectID].shootSpeed.ToString();
                    bossInfoStrs[7] = gameData.bossData.allBossInfo[selectID].count.ToString();
                    bossInfoStrs[8] = gameData.bossData.allBossInfo[selectID].waveNum.ToString();
                    bossInfoStrs[9] = gameData.bossData.allBossInfo[selectID].reward.ToString();
                    bossInfoStrs[10] = gameData.bossData.allBossInfo[selectID].rewardDiamond.ToString();

                    // Entering edit mode records which entry the buffers were filled from.
                    bosseditNum = selectID;
                }
            }
            else if (bosseditNum == selectID)
            {
                rect.Set(10, 25, 200, 25);
                GUI.Label(rect, "ID : " + gameData.bossData.allBossInfo[selectID].id);
                rect.Set(10, 55, 100, 25);
                GUI.Label(rect, "Name : ");
                rect.Set(110, 55, 100, 25);
                bossInfoStrs[0] = GUI.TextField(rect, bossInfoStrs[0]);
                rect.Set(10, 85, 100, 25);
                GUI.Label(rect, "Power : ");
                rect.Set(110, 85, 100, 25);
                bossInfoStrs[1] = GUI.TextField(rect, bossInfoStrs[1]);
                rect.Set(10, 115, 100, 25);
                GUI.Label(rect, "AttackArea : ");
                rect.Set(110, 115, 100, 25);
                bossInfoStrs[2] = GUI.TextField(rect, bossInfoStrs[2]);
                rect.Set(10, 145, 100, 25);
                GUI.Label(rect, "Weapon : ");
                rect.Set(110, 145, 100, 25);
                bossInfoStrs[3] = GUI.TextField(rect, bossInfoStrs[3]);
                rect.Set(10, 175, 100, 25);
                GUI.Label(rect, "Blood : ");
                rect.Set(110, 175, 100, 25);
                bossInfoStrs[4] = GUI.TextField(rect, bossInfoStrs[4]);
                rect.Set(10, 205, 100, 25);
                GUI.Label(rect, "Defense : ");
                rect.Set(110, 205, 100, 25);
                bossInfoStrs[5] = GUI.TextField(rect, bossInfoStrs[5]);
                rect.Set(10, 235, 100, 25);
                GUI.Label(rect, "ShootSpeed : ");
                rect.Set(110, 235, 100, 25);
                bossInfoStrs[6] = GUI.TextField(rect, bossInfoStrs[6]);
                rect.Set(10, 265, 100, 25);
                GUI.Label(rect, "WeaponCount : ");
                rect.Set(110, 265, 100, 25);
                bossInfoStrs[7] = GUI.TextField(rect, bossInfoStrs[7]);
                rect.Set(10, 295, 100, 25);
                GUI.Label(rect, "WaveNum : ");
                rect.Set(110, 295, 100, 25);
                bossInfoStrs[8] = GUI.TextField(rect, bossInfoStrs[8]);
                rect.Set(10, 325, 100, 25);
                GUI.Label(rect, "Reward : ");
                rect.Set(110, 325, 100, 25);
                bossInfoStrs[9] = GUI.TextField(rect, bossInfoStrs[9]);
                rect.Set(10, 355, 100, 25);
                GUI.Label(rect, "RewardDiamond : ");
                rect.Set(110, 355, 100, 25);
                bossInfoStrs[10] = GUI.TextField(rect, bossInfoStrs[10]);
                // In edit mode the picture is placed below the eleventh field, at y=385.
                rect.Set(10, 385, 100, 100);
                GUI.Box(rect, (Texture)Resources.Load("Textures/Boss/" + gameData.bossData.allBossInfo[selectID].name));

                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Save"))
                {
                    // Power, area and shoot speed are parsed as double. Weapon, blood, defense,
                    // count, wave number, reward and reward diamond are parsed as int.
                    gameData.bossData.allBossInfo[selectID].name = bossInfoStrs[0];
                    gameData.bossData.allBossInfo[selectID].power = double.Parse(bossInfoStrs[1]);
                    gameData.bossData.allBossInfo[selectID].area = double.Parse(bossInfoStrs[2]);
                    gameData.bossData.allBossInfo[selectID].weapon = int.Parse(bossInfoStrs[3]);
                    gameData.bossData.allBossInfo[selectID].blood = int.Parse(bossInfoStrs[4]);
                    gameData.bossData.allBossInfo[selectID].defense = int.Parse(bossInfoStrs[5]);
                    gameData.bossData.allBossInfo[selectID].shootSpeed = double.Parse(bossInfoStrs[6]);
                    gameData.bossData.allBossInfo[selectID].count = int.Parse(bossInfoStrs[7]);
                    gameData.bossData.allBossInfo[selectID].waveNum = int.Parse(bossInfoStrs[8]);
                    gameData.bossData.allBossInfo[selectID].reward = int.Parse(bossInfoStrs[9]);
                    gameData.bossData.allBossInfo[selectID].rewardDiamond = int.Parse(bossInfoStrs[10]);
                    bosseditNum = -1;
                }
                rect.Set(300, 60, 50, 30);
                if (GUI.Button(rect, "Cancel"))
                {
                    bosseditNum = -1;
                }
            }
        }
        GUI.EndGroup();

        GUI.EndGroup();
    }
    #endregion
#region 武器模式
    /// <summary>
    /// Holds the selectID of the weapon mode in edit mode, or -1.
    /// </summary>
    private int weaponmodeeditnum = -1;
    /// <summary>
    /// Two buffers: index 0 holds the mode and index 1 the weapon id.
    /// </summary>
    string[] weaponmodeStrs = new string[2];
    /// <summary>
    /// Draws the weapon mode tab: a list labelled by id and a detail panel with two editable
    /// integers.
    /// </summary>
    void WeaponModeUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Weapon Mode List");
        int len = gameData.weaponmodeData.allWeaponModeInfo.Count > 10 ? gameData.weaponmodeData.allWeaponModeInfo.Count - 10 : 0;
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.weaponmodeData.allWeaponModeInfo.Count > 0)
        {
            for (int i = 0; i < gameData.weaponmodeData.allWeaponModeInfo.Count; i++)
            {
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + gameData.weaponmodeData.allWeaponModeInfo[i].id))
                {
                    // As in the tower tab, selecting does not close an edit form left open on this
                    // entry.
                    selectID = i;
                }
            }
        }
        rect.Set(0, gameData.weaponmodeData.allWeaponModeInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            gameData.weaponmodeData.AddEmptyData();
        }
        rect.Set(100, gameData.weaponmodeData.allWeaponModeInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Delete") && gameData.weaponmodeData.allWeaponModeInfo.Count > 0)
        {
            gameData.weaponmodeData.RemoveLast();
            if (gameData.weaponmodeData.allWeaponModeInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Weapon Infomation");
        GUI.BeginGroup(rect);
        if (selectID != -1)
        {
            if (weaponmodeeditnum != selectID)
            {
                rect.Set(10, 25, 800, 800);
                string str = string.Empty;
                str += "ID : " + gameData.weaponmodeData.allWeaponModeInfo[selectID].id;
                str += "\nMode : " + gameData.weaponmodeData.allWeaponModeInfo[selectID].mode;
                str += "\nWeaponID : " + gameData.weaponmodeData.allWeaponModeInfo[selectID].weaponId;
                GUI.Label(rect, str);

                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Edit"))
                {
                    weaponmodeStrs[0] = gameData.weaponmodeData.allWeaponModeInfo[selectID].mode.ToString();
                    weaponmodeStrs[1] = gameData.weaponmodeData.allWeaponModeInfo[selectID].weaponId.ToString();
                    // Set after the buffers, so the form shows this entry's values on its first
                    // draw.
                    weaponmodeeditnum = selectID;
                }
            }
            else if (weaponmodeeditnum == selectID)
            {
                rect.Set(10, 25, 200, 25);
                GUI.Label(rect, "ID : " + gameData.weaponmodeData.allWeaponModeInfo[selectID].id);
                rect.Set(10, 55, 100, 25);
                GUI.Label(rect, "Mode : ");
                rect.Set(110, 55, 100, 25);
                weaponmodeStrs[0] = GUI.TextField(rect, weaponmodeStrs[0]);
                rect.Set(10, 85, 100, 25);
                GUI.Label(rect, "WeaponID : ");
                rect.Set(110, 85, 100, 25);
                weaponmodeStrs[1] = GUI.TextField(rect, weaponmodeStrs[1]);

                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Save"))
                {
                    // Both values are parsed as int. If the mode text fails to parse, the weapon
                    // id is not written either, and the form stays open.
                    gameData.weaponmodeData.allWeaponModeInfo[selectID].mode = int.Parse(weaponmodeStrs[0]);
                    gameData.weaponmodeData.allWeaponModeInfo[selectID].weaponId = int.Parse(weaponmodeStrs[1]);
                    weaponmodeeditnum = -1;
                }
                rect.Set(300, 60, 50, 30);
                if (GUI.Button(rect, "Cancel"))
                {
                    weaponmodeeditnum = -1;
                }
            }
        }
        GUI.EndGroup();
        // Closes the outer tab group right after the panel group.
        GUI.EndGroup();
    }
#endregion
#region 武器数据
    /// <summary>
    /// Holds the selectID of the weapon in edit mode, or -1.
    /// </summary>
    int weaponeditnum = -1;
    /// <summary>
    /// Ten buffers in the order name, type, speed, particle name, picture name, trail name, scale,
    /// bomb area, relate number and hit particle name.
    /// </summary>
    string[] weaponStrs = new string[10];
    /// <summary>
    /// Draws the weapon tab: a list labelled by id and name, and a detail panel that switches
    /// between a summary and a form with the same field order.
    /// </summary>
    void WeaponInfoUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Weapon List");
        int len = gameData.weaponData.allWeaponInfo.Count > 10 ? gameData.weaponData.allWeaponInfo.Count - 10 : 0;
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.weaponData.allWeaponInfo.Count > 0)
        {
            for (int i = 0; i < gameData.weaponData.allWeaponInfo.Count; i++)
            {
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + gameData.weaponData.allWeaponInfo[i].id + " Name:" + gameData.weaponData.allWeaponInfo[i].name))
                {
                    // Selecting does not change weaponeditnum, so re-selecting an entry left in
                    // edit mode shows its form again.
                    selectID = i;
                }
            }
        }
        rect.Set(0, gameData.weaponData.allWeaponInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            gameData.weaponData.AddEmptyData();
        }
        rect.Set(100, gameData.weaponData.allWeaponInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Delete") && gameData.weaponData.allWeaponInfo.Count > 0)
        {
            gameData.weaponData.RemoveLast();
            if (gameData.weaponData.allWeaponInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Weapon Infomation");
        GUI.BeginGroup(rect);
        if (selectID != -1)
        {
            if (weaponeditnum != selectID)
            {
                rect.Set(10, 25, 800, 800);
                string str = string.Empty;
                str += "ID : " + gameData.weaponData.allWeaponInfo[selectID].id;
                str += "\nName : " + gameData.weaponData.allWeaponInfo[selectID].name;
                str += "\nType : " + gameData.weaponData.allWeaponInfo[selectID].type;
                str += "\nSpeed : " + gameData.weaponData.allWeaponInfo[selectID].weaponSpeed;
                // Concatenating string.Empty adds no text. The particle name appears as stored,
                // and a null name shows as nothing.
                str += "\nParticleName : " + gameData.weaponData.allWeaponInfo[selectID].particleName + string.Empty;
                str += "\nPictureName : " + gameData.weaponData.allWeaponInfo[selectID].pictureName;
                str += "\nTrailName : " + gameData.weaponData.allWeaponInfo[selectID].trailName;
                str += "\nScale : " + gameData.weaponData.allWeaponInfo[selectID].scale;
                str += "\nBombArea : " + gameData.weaponData.allWeaponInfo[selectID].bombArea;
                str += "\nRelateNum : " + gameData.weaponData.allWeaponInfo[selectID].relateNum;
                str += "\nHitParticle : " + gameData.weaponData.allWeaponInfo[selectID].hitParticaleName;
                GUI.Label(rect, str);

                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Edit"))
                {
                    // Each field is copied into its buffer, and the edit index is set last.
                    weaponStrs[0] = gameData.weaponData.allWeaponInfo[selectID].name;
                    weaponStrs[1] = gameData.weaponData.allWeaponInfo[selectID].type.ToString();
                    weaponStrs[2] = gameData.weaponData.allWeaponInfo[selectID].weaponSpeed.ToString();
                    weaponStrs[3] = gameData.weaponData.allWeaponInfo[selectID].particleName.ToString();
                    weaponStrs[4] = gameData.weaponData.allWeaponInfo[selectID].pictureName.ToString();
                    weaponStrs[5] = gameData.weaponData.allWeaponInfo[selectID].trailName.ToString();
                    weaponStrs[6] = gameData.weaponData.allWeaponInfo[selectID].scale.ToString();
                    weaponStrs[7] = gameData.weaponData.allWeaponInfo[selectID].bombArea.ToString();
                    weaponStrs[8] = gameData.weaponData.allWeaponInfo[selectID].relateNum.ToString();
                    weaponStrs[9] = gameData.weaponData.allWeaponInfo[selectID].hitParticaleName.ToString();

                    weaponeditnum = selectID;
                }
            }
            else if (weaponeditnum == selectID)
            {
                rect.Set(10, 25, 200, 25);
                GUI.Label(rect, "ID : " + gameData.weaponData.allWeaponInfo[selectID].id);
                rect.Set(10, 55, 100, 25);
                GUI.Label(rect, "Name : ");
                rect.Set(110, 55, 100, 25);
                weaponStrs[0] = GUI.TextField(rect, weaponStrs[0]);
                rect.Set(10, 85, 100, 25);
                GUI.Label(rect, "Type : ");
                rect.Set(110, 85, 100, 25);
                weaponStrs[1] = GUI.TextField(rect, weaponStrs[1]);
                rect.Set(10, 115, 100, 25);
                GUI.Label(rect, "Speed : ");
                rect.Set(110, 115, 100, 25);
                weaponStrs[2] = GUI.TextField(rect, weaponStrs[2]);
                rect.Set(10, 145, 100, 25);
                GUI.Label(rect, "ParticleName : ");
                rect.Set(110, 145, 100, 25);
                weaponStrs[3] = GUI.TextField(rect, weaponStrs[3]);
                rect.Set(10, 175, 100, 25);
                GUI.Label(rect, "PictureName : ");
                rect.Set(110, 175, 100, 25);
                weaponStrs[4] = GUI.TextField(rect, weaponStrs[4]);
                rect.Set(10, 205, 100, 25);
                GUI.Label(rect, "TrailName : ");
                rect.Set(110, 205, 100, 25);
                weaponStrs[5] = GUI.TextField(rect, weaponStrs[5]);
                rect.Set(10, 235, 100, 25);
                GUI.Label(rect, "Scale : ");
                rect.Set(110, 235, 100, 25);
                weaponStrs[6] = GUI.TextField(rect, weaponStrs[6]);
                rect.Set(10, 265, 100, 25);
                GUI.Label(rect, "BombArea : ");
                rect.Set(110, 265, 100, 25);
                weaponStrs[7] = GUI.TextField(rect, weaponStrs[7]);
                rect.Set(10, 295, 100, 25);
                GUI.Label(rect, "RelateNum : ");
                rect.Set(110, 295, 100, 25);
                weaponStrs[8] = GUI.TextField(rect, weaponStrs[8]);
                rect.Set(10, 325, 100, 25);
                GUI.Label(rect, "HitParticle : ");
                rect.Set(110, 325, 100, 25);
                weaponStrs[9] = GUI.TextField(rect, weaponStrs[9]);


                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Save"))
                {
                    // Only type is parsed as int, and speed, scale and bomb area as double. Name,
                    // particle, picture, trail, relate number and hit particle are copied as text,
                    // so relateNum is stored as a string.
                    gameData.weaponData.allWeaponInfo[selectID].name = weaponStrs[0];
                    gameData.weaponData.allWeaponInfo[selectID].type = int.Parse(weaponStrs[1]);
                    gameData.weaponData.allWeaponInfo[selectID].weaponSpeed = double.Parse(weaponStrs[2]);
                    gameData.weaponData.allWeaponInfo[selectID].particleName = weaponStrs[3];
                    gameData.weaponData.allWeaponInfo[selectID].pictureName = weaponStrs[4];
                    gameData.weaponData.allWeaponInfo[selectID].trailName = weaponStrs[5];
                    gameData.weaponData.allWeaponInfo[selectID].scale = double.Parse(weaponStrs[6]);
                    gameData.weaponData.allWeaponInfo[selectID].bombArea = double.Parse(weaponStrs[7]);
                    gameData.weaponData.allWeaponInfo[selectID].relateNum = weaponStrs[8];
                    gameData.weaponData.allWeaponInfo[selectID].hitParticaleName = weaponStrs[9];
                    weaponeditnum = -1;
                }
                rect.Set(300, 60, 50, 30);
                if (GUI.Button(rect, "Cancel"))
                {
                    weaponeditnum = -1;
                }
            }
        }
        GUI.EndGroup();

        GUI.EndGroup();
    }
    #endregion
#region 基础数据
    /// <summary>
    /// Chooses which base-data table the panel shows: 0 is the rock speed table and 1 is the rock
    /// volume table.
    /// </summary>
    private int currentButton = 0;
    /// <summary>
    /// Row index of the base-data row shown as an edit form, or -1 when none is. Its value applies
    /// to whichever table currentButton selects.
    /// </summary>
    private int selecteditnum = -1;
    /// <summary>
    /// Five buffers. The rock speed table uses indexes 0 to 2, and the rock volume table uses all
    /// five.
    /// </summary>
    string[] baseDataStrs = new string[5];
    /// <summary>
    /// Draws the base data tab. Two fixed buttons on the left choose between two tables, and the
    /// right panel lists every row of the chosen table with inline editing. This tab does not use
    /// selectID.
    /// </summary>
    void BaseDataUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Name List");
        // A nested group on the name list box makes the two buttons' positions relative to it.
        GUI.BeginGroup(rect);
        rect.Set(5, 20, 200, 50);
        if (GUI.Button(rect, "RockUpSpeed"))
        {
            currentButton = 0;
            // Switching tables closes the form, because a row index from one table does not refer
            // to the same row in the other.
            selecteditnum = -1;
        }
        rect.Set(5, 80, 200, 50);
        if (GUI.Button(rect, "RockVolume"))
        {
            currentButton = 1;
            selecteditnum = -1;
        }
        GUI.EndGroup();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        // The panel caption names the table being shown.
        if (currentButton == 0) GUI.Box(rect, "BaseData RockUpSpeed Infomation");
        else if (currentButton == 1) GUI.Box(rect, "BaseData RockVolume Infomation");
        // Rows below are positioned relative to the detail panel.
        GUI.BeginGroup(rect);

        if (currentButton == 0)
        {
            for (int i = 0; i < gameData.gamebaseData.allRockUpInfo.Count; i++)
            {
                if (selecteditnum != i)
                {
                    // The row is copied into a local variable, changed there, and stored back by
                    // index at Save. That write-back is needed whenever RockUpSpeedInfo is
                    // a struct.
                    RockUpSpeedInfo rockup = gameData.gamebaseData.allRockUpInfo[i];
                    string str = "ID:" + i + "  Level:" + rockup.speedLevel + "  Speed:" + rockup.speed + "  Consume:" + rockup.consume;
                    // Rows are 22 px apart from y=20, with no scroll view. Tall tables run past
                    // the panel's bottom edge.
                    rect.Set(10, 20 + 22 * i, 500, 20);
                    GUI.Label(rect, str);
                    rect.Set(500, 20 + 22 * i, 50, 20);
                    if (GUI.Button(rect, "Edit"))
                    {
                        selecteditnum = i;
                        baseDataStrs[0] = rockup.speedLevel.ToString();
                        baseDataStrs[1] = rockup.speed.ToString();
                        baseDataStrs[2] = rockup.consume.ToString();
                    }
                }
                else if (selecteditnum == i)
                {
                    rect.Set(10, 20 + 22 * i, 500, 20);
                    RockUpSpeedInfo rockup = gameData.gamebaseData.allRockUpInfo[i];
                    // The runs of spaces in this label leave gaps, and the three text fields are
                    // placed over those gaps.
                    string str = "ID:" + i + "  Level:               Speed:               Consume:";
                    GUI.Label(rect, str);
                    // Each field's x is a running sum of label text widths measured with the
                    // current skin, plus 10. If the first string measured 70 px and the second 110
                    // px, the fields would start at x=80 and x=190.
                    float len = GUI.skin.label.CalcSize(new GUIContent("ID:" + i + "  Level:")).x;
                    rect.Set(len + 10, 20 + 22 * i, 50, 20);
                    baseDataStrs[0] = GUI.TextField(rect, baseDataStrs[0]);
                    len += GUI.skin.label.CalcSize(new GUIContent("                Speed:")).x;
                    rect.Set(len + 10, 20 + 22 * i, 50, 20);
                    baseDataStrs[1] = GUI.TextField(rect, baseDataStrs[1]);
                    len += GUI.skin.label.CalcSize(new GUIContent("              Consume:")).x;
                    rect.Set(len + 10, 20 + 22 * i, 50, 20);
                    baseDataStrs[2] = GUI.TextField(rect, baseDataStrs[2]);

                    rect.Set(500, 20 + 22 * i, 50, 20);
                    if (GUI.Button(rect, "Save"))
                    {
                        rockup.speedLevel = int.Parse(baseDataStrs[0]);
                        // Level, speed and consume are all parsed as int. An exception skips the
                        // write-back and leaves the form open.
                        rockup.speed = int.Parse(baseDataStrs[1]);
                        rockup.consume = int.Parse(baseDataStrs[2]);
                        gameData.gamebaseData.allRockUpInfo[i] = rockup;
                        selecteditnum = -1;
                    }
                    rect.Set(560, 20 + 22 * i, 50, 20);
                    if (GUI.Button(rect, "Cancel"))
                    {
                        selecteditnum = -1;
                    }
                }
            }
            // Add and Delete go 25 px below the top of the last row slot, at 25 + 22*count.
            rect.Set(10, 25 + 22 * gameData.gamebaseData.allRockUpInfo.Count, 50, 20);
            if (GUI.Button(rect, "Add"))
            {
                // RockUpAddNew adds a row through the data class. Delete removes the last row
                // only.
                gameData.gamebaseData.RockUpAddNew();
            }
            rect.Set(65, 25 + 22 * gameData.gamebaseData.allRockUpInfo.Count, 50, 20);
            if (GUI.Button(rect, "Delete") && gameData.gamebaseData.allRockUpInfo.Count > 0)
            {
                gameData.gamebaseData.RockUpDeleteLast();
            }
        }
        else if (currentButton == 1)
        {
            for (int i = 0; i < gameData.gamebaseData.allRockVolumeInfo.Count; i++)
            {
                if (selecteditnum != i)
                {
                    rect.Set(10, 20 + 22 * i, 500, 20);
                    RockVolumeInfo rockvolume = gameData.gamebaseData.allRockVolumeInfo[i];
                    // The stored currentVolume is shown as MinValue and maxVolume as MaxValue.
                    string str = "ID:" + i + "  Level:" + rockvolume.volumeLevel + "  MinValue:" + rockvolume.currentVolume + "  MaxValue:" + rockvolume.maxVolume + "  Consume:" + rockvolume.consume + " BaseBlood:" + rockvolume.baseBlood;
                    GUI.Label(rect, str);
                    rect.Set(500, 20 + 22 * i, 50, 20);
                    if (GUI.Button(rect, "Edit"))
                    {
                        selecteditnum = i;
                        baseDataStrs[0] = rockvolume.volumeLevel.ToString();
                        baseDataStrs[1] = rockvolume.currentVolume.ToString();
                        baseDataStrs[2] = rockvolume.maxVolume.ToString();
                        baseDataStrs[3] = rockvolume.consume.ToString();
                        baseDataStrs[4] = rockvolume.baseBlood.ToString();
                    }
                }
                else if (selecteditnum == i)
                {
                    // The volume edit row is 600 px wide, so Save and Cancel move right, to x=650
                    // and x=710.
                    rect.Set(10, 20 + 22 * i, 600, 20);
                    RockVolumeInfo rockVolume = gameData.gamebaseData.allRockVolumeInfo[i];
                    string str = "ID:" + i + "  Level:               MinValue:               MaxValue:               Consume:               BaseBlood:";
                    GUI.Label(rect, str);
                    // The same running-width placement as the speed table, with five fields. The
                    // last field is 75 px wide.
                    float len = GUI.skin.label.CalcSize(new GUIContent("ID:" + i + "  Level:")).x;
                    rect.Set(len + 10, 20 + 22 * i, 50, 20);
                    baseDataStrs[0] = GUI.TextField(rect, baseDataStrs[0]);
                    len += GUI.skin.label.CalcSize(new GUIContent("                MinValue:")).x;
                    rect.Set(len + 10, 20 + 22 * i, 50, 20);
                    baseDataStrs[1] = GUI.TextField(rect, baseDataStrs[1]);
                    len += GUI.skin.label.CalcSize(new GUIContent("              MaxValue:")).x;
                    rect.Set(len + 10, 20 + 22 * i, 50, 20);
                    baseDataStrs[2] = GUI.TextField(rect, baseDataStrs[2]);
                    len += GUI.skin.label.CalcSize(new GUIContent("                Consume:")).x;
                    rect.Set(len + 10, 20 + 22 * i, 50, 20);
                    baseDataStrs[3] = GUI.TextField(rect, baseDataStrs[3]);
                    len += GUI.skin.label.CalcSize(new GUIContent("                BaseBlood:")).x;
                    rect.Set(len + 10, 20 + 22 * i, 75, 20);
                    baseDataStrs[4] = GUI.TextField(rect, baseDataStrs[4]);

                    rect.Set(650, 20 + 22 * i, 50, 20);
                    if (GUI.Button(rect, "Save"))
                    {
                        // Level, both volumes and consume are parsed as int, and base blood as
                        // double.
                        rockVolume.volumeLevel = int.Parse(baseDataStrs[0]);
                        rockVolume.currentVolume = int.Parse(baseDataStrs[1]);
                        rockVolume.maxVolume = int.Parse(baseDataStrs[2]);
                        rockVolume.consume = int.Parse(baseDataStrs[3]);
                        rockVolume.baseBlood = double.Parse(baseDataStrs[4]);
                        // As in the rock speed table, the local copy has to be stored back by index
                        // for the edit to take effect.
                        gameData.gamebaseData.allRockVolumeInfo[i] = rockVolume;
                        selecteditnum = -1;
                    }
                    rect.Set(710, 20 + 22 * i, 50, 20);
                    if (GUI.Button(rect, "Cancel"))
                    {
                        selecteditnum = -1;
                    }
                }
            }
            rect.Set(10, 25 + 22 * gameData.gamebaseData.allRockVolumeInfo.Count, 50, 20);
            if (GUI.Button(rect, "Add"))
            {
                // New volume rows are added through the data class. Delete below removes the last
                // row when the table is not empty.
                gameData.gamebaseData.RockVolumeAddNew();
            }
            rect.Set(65, 25 + 22 * gameData.gamebaseData.allRockVolumeInfo.Count, 50, 20);
            if (GUI.Button(rect, "Delete") && gameData.gamebaseData.allRockVolumeInfo.Count > 0)
            {
                gameData.gamebaseData.RockVolumeDeleteLast();
            }
        }
        GUI.EndGroup();

        GUI.EndGroup();
    }
    #endregion
#region 道具
    /// <summary>
    /// Index of the prop entry shown as an edit form within the selected prop group, or -1 when
    /// none is.
    /// </summary>
    private int proptyeditNum = -1;
    /// <summary>
    /// Scroll offset of the right-hand prop entry list.
    /// </summary>
    private Vector2 proptyScrollPos = Vector2.zero;
    /// <summary>
    /// Scroll offset inside the open prop edit form, shared by whichever entry is edited.
    /// </summary>
    private Vector2 proptyScrollPos2 = Vector2.zero;
    /// <summary>
    /// Eleven buffers in the order name, level, move speed, area, power, continue time, type,
    /// picture name, hold count, price and consume.
    /// </summary>
    string[] proptyStrs = new string[11];
    /// <summary>
    /// Draws the prop tab with the same group-then-entry layout as the player and enemy tabs.
    /// Groups are added and removed with AddListProp and RemoveListProp, and entries with
    /// AddEmptyPropty and RemovePropByType.
    /// </summary>
    void ProptyInfoUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Prop Name List");
        int len = gameData.proptyData.allProptyInfo.Count > 10 ? gameData.proptyData.allProptyInfo.Count - 10 : 0;
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.proptyData.allProptyInfo.Count > 0)
        {
            for (int i = 0; i < gameData.proptyData.allProptyInfo.Count; i++)
            {
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + i))
                {
                    // Choosing a group closes the entry form, whose index refers to a position
                    // inside a group.
                    selectID = i;
                    proptyeditNum = -1;
                }
            }
        }
        rect.Set(0, gameData.proptyData.allProptyInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            gameData.proptyData.AddListProp();
        }
        rect.Set(100, gameData.proptyData.allProptyInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Delete") && gameData.proptyData.allProptyInfo.Count > 0)
        {
            // RemoveListProp is only called when at least one group exists. The check below clears
            // the selection if the selected group was the one removed.
            gameData.proptyData.RemoveListProp();
            if (gameData.proptyData.allProptyInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Propty Infomation");
        GUI.BeginGroup(rect);
        if (selectID > -1)
        {
            // Content grows by 110 px for each entry beyond six, the same rule as the enemy panel.
            len = gameData.proptyData.allProptyInfo[selectID.ToString()].Count > 6 ? gameData.proptyData.allProptyInfo[selectID.ToString()].Count - 6 : 0;
            proptyScrollPos = GUI.BeginScrollView(new Rect(0, 0, 800, 800), proptyScrollPos, new Rect(0, 0, 230, 800 + len * 110), false, true);
            for (int i = 0; i < gameData.proptyData.allProptyInfo[selectID.ToString()].Count; i++)
            {
                rect.Set(5, 25 + i * 103, 650, 100);
                GUI.Box(rect, string.Empty);
                GUI.BeginGroup(rect);
                rect.Set(2, 10, 80, 80);
                // Prop pictures are loaded from Textures/Property/ plus pictureName. The as cast
                // gives null when the asset is missing or not a texture.
                GUI.Box(rect, Resources.Load("Textures/Property/" + gameData.proptyData.allProptyInfo[selectID.ToString()][i].pictureName, typeof(Texture)) as Texture);
                if (proptyeditNum != i)
                {
                    rect.Set(85, 2, 300, 95);
                    string str = string.Empty;
                    str += "ID: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].id;
                    str += "    Name: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].name;
                    str += "    Level: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].level;
                    str += "    MoveSpeed: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].moveSpeed;
                    // The stored area field is shown with the caption AttackArea, in both the
                    // summary and the form.
                    str += "\nAttackArea: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].area;
                    str += "    Power: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].power;
                    str += "    Type: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].type;
                    str += "\nContinueTime: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].continueTime;
                    str += "    PictureName: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].pictureName;
                    str += "    HoldCount: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].holdCount;
                    str += "    Price: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].price;
                    str += "\nConsume: " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].consume;
                    GUI.Label(rect, str);

                    rect.Set(387, 5, 50, 20);
                    if (GUI.Button(rect, "Edit"))
                    {
                        proptyeditNum = i;
                        proptyStrs[0] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].name;
                        proptyStrs[1] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].level.ToString();
                        proptyStrs[2] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].moveSpeed.ToString();
                        proptyStrs[3] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].area.ToString();
                        proptyStrs[4] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].power.ToString();
                        proptyStrs[5] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].continueTime.ToString();
                        proptyStrs[6] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].type.ToString();
                        proptyStrs[7] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].pictureName.ToString();
                        proptyStrs[8] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].holdCount.ToString();
                        proptyStrs[9] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].price.ToString();
                        proptyStrs[10] = gameData.proptyData.allProptyInfo[selectID.ToString()][i].consume.ToString();
                    }
                }
                else
                {
                    // The edit form content is 150 px tall and holds six rows from y=2 to y=102.
                    proptyScrollPos2 = GUI.BeginScrollView(new Rect(0, 0, 600, 100), proptyScrollPos2, new Rect(0, 0, 580, 150), false, true);
                    rect.Set(85, 2, 200, 20);
                    GUI.Label(rect, "ID : " + gameData.proptyData.allProptyInfo[selectID.ToString()][i].id);
                    rect.Set(285, 2, 100, 20);
                    GUI.Label(rect, "Name: ");
                    rect.Set(385, 2, 100, 20);
                    proptyStrs[0] = GUI.TextField(rect, proptyStrs[0]);
                    rect.Set(85, 22, 100, 20);
                    GUI.Label(rect, "Level : ");
                    rect.Set(185, 22, 100, 20);
                    proptyStrs[1] = GUI.TextField(rect, proptyStrs[1]);
                    rect.Set(285, 22, 100, 20);
                    GUI.Label(rect, "MoveSpeed: ");
                    rect.Set(385, 22, 100, 20);
                    proptyStrs[2] = GUI.TextField(rect, proptyStrs[2]);
                    rect.Set(85, 42, 100, 20);
                    GUI.Label(rect, "AttackArea : ");
                    rect.Set(185, 42, 100, 20);
                    proptyStrs[3] = GUI.TextField(rect, proptyStrs[3]);
                    rect.Set(285, 42, 100, 20);
                    GUI.Label(rect, "Power: ");
                    rect.Set(385, 42, 100, 20);
                    proptyStrs[4] = GUI.TextField(rect, proptyStrs[4]);
                    rect.Set(85, 62, 100, 20);
                    GUI.Label(rect, "ContinueTime : ");
                    rect.Set(185, 62, 100, 20);
                    proptyStrs[5] = GUI.TextField(rect, proptyStrs[5]);
                    rect.Set(285, 62, 100, 20);
                    GUI.Label(rect, "Type: ");
                    rect.Set(385, 62, 100, 20);
                    proptyStrs[6] = GUI.TextField(rect, proptyStrs[6]);
                    rect.Set(85, 82, 100, 20);
                    GUI.Label(rect, "PictureName : ");
                    rect.Set(185, 82, 100, 20);
                    proptyStrs[7] = GUI.TextField(rect, proptyStrs[7]);
                    rect.Set(285, 82, 100, 20);
                    GUI.Label(rect, "HoldCount : ");
                    rect.Set(385, 82, 100, 20);
                    proptyStrs[8] = GUI.TextField(rect, proptyStrs[8]);
                    rect.Set(85, 102, 100, 20);
                    GUI.Label(rect, "Price : ");
                    rect.Set(185, 102, 100, 20);
                    proptyStrs[9] = GUI.TextField(rect, proptyStrs[9]);
                    rect.Set(285, 102, 100, 20);
                    GUI.Label(rect, "Consume : ");
                    rect.Set(385, 102, 100, 20);
                    proptyStrs[10] = GUI.TextField(rect, proptyStrs[10]);

                    rect.Set(495, 5, 50, 20);
                    if (GUI.Button(rect, "Save"))
                    {
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].name = proptyStrs[0];
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].level = int.Parse(proptyStrs[1]);
                        // The prop stats are parsed as float, not double. Level, type and
                        // holdCount are parsed as int.
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].moveSpeed = float.Parse(proptyStrs[2]);
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].area = float.Parse(proptyStrs[3]);
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].power = float.Parse(proptyStrs[4]);
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].continueTime = float.Parse(proptyStrs[5]);
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].type = int.Parse(proptyStrs[6]);
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].pictureName = proptyStrs[7];
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].holdCount = int.Parse(proptyStrs[8]);
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].price = float.Parse(proptyStrs[9]);
                        gameData.proptyData.allProptyInfo[selectID.ToString()][i].consume = float.Parse(proptyStrs[10]);

                        proptyeditNum = -1;
                    }
                    rect.Set(495, 30, 50, 20);
                    if (GUI.Button(rect, "Cancel"))
                    {
                        proptyeditNum = -1;
                    }
                    GUI.EndScrollView();
                }
                GUI.EndGroup();
            }
            rect.Set(5, 28 + gameData.proptyData.allProptyInfo[selectID.ToString()].Count * 103, 80, 20);
            if (GUI.Button(rect, "Add"))
            {
                // Adds an entry to the selected group. The new entry box appears at the next 103
                // px step, and the buttons move below it.
                gameData.proptyData.AddEmptyPropty(selectID);
            }
            rect.Set(90, 28 + gameData.proptyData.allProptyInfo[selectID.ToString()].Count * 103, 80, 20);
            if (GUI.Button(rect, "Delete") && gameData.proptyData.allProptyInfo[selectID.ToString()].Count > 0)
            {
                // Removes an entry from the selected group, addressed by the group index. The
                // count test above prevents the call on an empty group.
                gameData.proptyData.RemovePropByType(selectID);
            }
            GUI.EndScrollView();
        }
        GUI.EndGroup();

        GUI.EndGroup();
    }
#endregion
#region 成就数据
    /// <summary>
    /// Holds the selectID of the achievement in edit mode, or -1.
    /// </summary>
    private int achieveeditNum = -1;
    /// <summary>
    /// Five buffers in the order show info, reward, variable, sprite and count.
    /// </summary>
    string[] achieveInfoStrs = new string[5];
    /// <summary>
    /// Draws the achievement tab: a list labelled by id and a detail panel that switches between a
    /// summary and a five-field edit form.
    /// </summary>
    void AchieveInfoUI()
    {
        rect.Set(0, 95, Screen.width, Screen.height - 95);
        GUI.BeginGroup(rect);
        rect.Set(5, 5, Screen.width * 0.25f, Screen.height - 105);
        GUI.Box(rect, "Achieve Name List");
        int len = gameData.achieveData.allAchieveInfo.Count > 10 ? gameData.achieveData.allAchieveInfo.Count - 10 : 0;
        scrollPos = GUI.BeginScrollView(new Rect(6, 25, 250, 800), scrollPos, new Rect(0, 0, 230, 800 + len * 33), false, true);
        if (gameData.achieveData.allAchieveInfo.Count > 0)
        {
            for (int i = 0; i < gameData.achieveData.allAchieveInfo.Count; i++)
            {
                if (GUI.Button(new Rect(0, 0 + 33 * i, 200, 30), "Id:" + gameData.achieveData.allAchieveInfo[i].id))
                {
                    // Selecting leaves achieveeditNum as it is, so an entry with an open form
                    // reopens in edit mode.
                    selectID = i;
                }
            }
        }
        rect.Set(0, gameData.achieveData.allAchieveInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Add"))
        {
            gameData.achieveData.AddEmptyData();
        }
        rect.Set(100, gameData.achieveData.allAchieveInfo.Count * 33, 100, 30);
        if (GUI.Button(rect, "Delete") && gameData.achieveData.allAchieveInfo.Count > 0)
        {
            gameData.achieveData.RemoveLast();
            if (gameData.achieveData.allAchieveInfo.Count <= selectID)
            {
                selectID = -1;
            }
        }
        GUI.EndScrollView();


        rect.Set(5 + Screen.width * 0.25f, 5, Screen.width * 0.75f, Screen.height - 105);
        GUI.Box(rect, "Achieve Infomation");
        GUI.BeginGroup(rect);
        if (selectID != -1)
        {
            if (achieveeditNum != selectID)
            {
                rect.Set(10, 25, 800, 800);
                string str = string.Empty;
                str += "ID : " + gameData.achieveData.allAchieveInfo[selectID].id;
                str += "\nShowInfo : " + gameData.achieveData.allAchieveInfo[selectID].showInfo;
                str += "\nReward : " + gameData.achieveData.allAchieveInfo[selectID].reward;
                str += "\nVariable : " + gameData.achieveData.allAchieveInfo[selectID].variable;
                str += "\nSprite : " + gameData.achieveData.allAchieveInfo[selectID].achievesprite;
                str += "\nCount : " + gameData.achieveData.allAchieveInfo[selectID].count;
                GUI.Label(rect, str);

                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Edit"))
                {
                    achieveInfoStrs[0] = gameData.achieveData.allAchieveInfo[selectID].showInfo;
                    achieveInfoStrs[1] = gameData.achieveData.allAchieveInfo[selectID].reward.ToString();
                    achieveInfoStrs[2] = gameData.achieveData.allAchieveInfo[selectID].variable.ToString();
                    achieveInfoStrs[3] = gameData.achieveData.allAchieveInfo[selectID].achievesprite.ToString();
                    achieveInfoStrs[4] = gameData.achieveData.allAchieveInfo[selectID].count.ToString();

                    // The edit index is set after the five buffers are filled from the selected
                    // entry.
                    achieveeditNum = selectID;
                }
            }
            else if (achieveeditNum == selectID)
            {
                rect.Set(10, 25, 200, 25);
                GUI.Label(rect, "ID : " + gameData.achieveData.allAchieveInfo[selectID].id);
                rect.Set(10, 55, 100, 25);
                GUI.Label(rect, "ShowInfo : ");
                rect.Set(110, 55, 100, 25);
                achieveInfoStrs[0] = GUI.TextField(rect, achieveInfoStrs[0]);
                rect.Set(10, 85, 100, 25);
                GUI.Label(rect, "Reward : ");
                rect.Set(110, 85, 100, 25);
                achieveInfoStrs[1] = GUI.TextField(rect, achieveInfoStrs[1]);
                rect.Set(10, 115, 100, 25);
                GUI.Label(rect, "Variable : ");
                rect.Set(110, 115, 100, 25);
                achieveInfoStrs[2] = GUI.TextField(rect, achieveInfoStrs[2]);
                rect.Set(10, 145, 100, 25);
                GUI.Label(rect, "Sprite : ");
                rect.Set(110, 145, 100, 25);
                achieveInfoStrs[3] = GUI.TextField(rect, achieveInfoStrs[3]);
                rect.Set(10, 175, 100, 25);
                GUI.Label(rect, "Count : ");
                rect.Set(110, 175, 100, 25);
                achieveInfoStrs[4] = GUI.TextField(rect, achieveInfoStrs[4]);


                rect.Set(300, 25, 50, 30);
                if (GUI.Button(rect, "Save"))
                {
                    // Show info, variable and sprite are copied as text. Reward is parsed as
                    // double and count as int. A parse exception leaves the form open.
                    gameData.achieveData.allAchieveInfo[selectID].showInfo = achieveInfoStrs[0];
                    gameData.achieveData.allAchieveInfo[selectID].reward = double.Parse(achieveInfoStrs[1]);
                    gameData.achieveData.allAchieveInfo[selectID].variable = achieveInfoStrs[2];
                    gameData.achieveData.allAchieveInfo[selectID].achievesprite = achieveInfoStrs[3];
                    gameData.achieveData.allAchieveInfo[selectID].count = int.Parse(achieveInfoStrs[4]);
                    achieveeditNum = -1;
                }
                rect.Set(300, 60, 50, 30);
                if (GUI.Button(rect, "Cancel"))
                {
                    achieveeditNum = -1;
                }
            }
        }
        // Closes the detail panel group, and the next line closes the outer tab group, in reverse
        // order of opening.
        GUI.EndGroup();
        GUI.EndGroup();
    }
    #endregion
}
