/*
 * Runs one puzzle round for the mode in GameData.Instance.curModel (0, 1 or 2). Start resets
 * state, sets the title, picks the picture or clue and the answer, builds a 24-key keyboard and
 * lays out up to four answer slots. Each key press fills the lowest empty slot; once every slot
 * the answer needs is filled, the guess is checked. A correct guess locks input, rewards a first
 * clear and opens the result panel after two seconds, while a wrong one shows the fail mark. A
 * three-second Invoke timer drives the NPC's thinking face, and every input restarts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : BasePanel {

    /// <summary>
    /// True while the NPC shows its thinking face; cancelThinking uses it to choose between
    /// resetting the face and cancelling the pending Invoke.
    /// </summary>
    private bool hasThinking = false;
    private bool hasSuccess = false;//当答题成功的时候，不允许用户再操作

    //normal
    public int[] answer = new int[4];
    private string fileName;
    /// <summary>
    /// Characters on the 24 keys in shuffled order; key j shows keyboardkeys[j] and carries j in
    /// its index text.
    /// </summary>
    private string[] keyboardkeys = new string[24];//键盘上的字

    // Use this for initialization
    void Start () {
        // initPaint must run after initData, because it sets curAnswer, which initAnswer and
        // judging rely on; cancelThinking starts the idle timer last.
        initData();
        initUI();
        initPaint();
        cancelThinking();
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    public void back()
    {
        Sound.Instance.PlayEffect("click");
        Sound.Instance.PlayBG("bg");
        GameObject.Destroy(gameObject);
        PanelUtil.showPanel(PanelUtil.panel_level);
    }

	/// <summary>
	/// Hides BasePanel.initData. Clears both flags, stops the background music for the round and
	/// empties all four slots.
	/// </summary>
	public void initData()
    {
        hasSuccess = false;
        hasThinking = false;
        Sound.Instance.PlayEffect("start");
        Sound.Instance.stopBg();
        for (int i = 0; i < 4; i++)
        {
            answer[i] = -1;
        }
    }

    /// <summary>
    /// Calls BasePanel.initUI to add the coin layer, then titles the panel with the one-based level
    /// of the current mode; curLevel 0 shows 1.
    /// </summary>
    public void initUI()
    {
        base.initUI();
        if (GameData.Instance.curModel == 0)
        {
            transform.Find("title").GetComponent<Text>().text = (GameData.Instance.curLevel + 1) + string.Empty;

        }else if(GameData.Instance.curModel == 1)
        {
            transform.Find("title").GetComponent<Text>().text = (GameData.Instance.curHeadLevel + 1) + string.Empty;
        }
        else if (GameData.Instance.curModel == 2)
        {
            transform.Find("title").GetComponent<Text>().text = (GameData.Instance.curAnimalLevel + 1) + string.Empty;
        }
    }

    //根据字数，初始化4个回答格子的显示
    public void initAnswer(string s)
    {
        // Slots below the answer length are shown; a 3-character answer shows answer0 to answer2
        // and hides answer3.
        for (int i = 0; i < 4; i++)
        {
            if (i < s.Length)
            {
                transform.Find("answer" + i).gameObject.SetActive(true);
            }
            else
            {
                transform.Find("answer" + i).gameObject.SetActive(false);
            }
        }

        // With fewer than four characters, every slot moves right 105 units; the success and fail
        // marks move left 105 for two characters and 210 for one.
        if (s.Length < 4)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector3 v = transform.Find("answer" + i).localPosition;
                v.x += 105;
                transform.Find("answer" + i).localPosition = v;
            }
        }


        if (s.Length == 2)
        {
            Vector3 v = transform.Find("success").localPosition;
            v.x -= 105;
            transform.Find("success").localPosition = v;
            Vector3 v2 = transform.Find("fail").localPosition;
            v2.x -= 105;
            transform.Find("fail").localPosition = v2;
        }

        if (s.Length == 1)
        {
            Vector3 v = transform.Find("success").localPosition;
            v.x -= 210;
            transform.Find("success").localPosition = v;
            Vector3 v2 = transform.Find("fail").localPosition;
            v2.x -= 210;
            transform.Find("fail").localPosition = v2;
        }
    }

    //配置初始的图片内容，和玩法的分支
    public void initPaint()
    {
        Image paint = transform.Find("bg").Find("paint").GetComponent<Image>();
        Sprite s = null;

        // Mode 0 takes the answer from column 1 of Data.Instance.Array and a sprite of that name,
        // sized to the sprite's texture rect.
        if (GameData.Instance.curModel == 0)
        {
            int index = GameData.Instance.curLevel;
            fileName = Data.Instance.Array[index][1];
            GameData.Instance.curAnswer = fileName;
            s = Data.Instance.getSpriteByName(fileName);
            initKeyboard(GameData.Instance.curAnswer, Data.idioms.Length);
            if (s != null) { paint.sprite = s; paint.rectTransform.sizeDelta = new Vector2(paint.sprite.textureRect.width, paint.sprite.textureRect.height); }
        }
        else if (GameData.Instance.curModel == 1)
        {
            // Mode 1 has no picture: the paint image is hidden and column 3 of the head row is
            // shown as a text clue.
            int index = GameData.Instance.curHeadLevel;
            GameData.Instance.curAnswer = Data.Instance.HeadArray[index][1];         
            transform.Find("bg").Find("paint").gameObject.SetActive(false);
            transform.Find("bg").Find("title").GetComponent<Text>().text = Data.Instance.HeadArray[index][3];
            initKeyboard(GameData.Instance.curAnswer,Data.Instance.HeadArray.Length);
        }
        else if (GameData.Instance.curModel == 2)
        {
            // Mode 2 loads the sprite from Resources/picture by animal name and forces a 594 by
            // 520 size; the answer comes from AnimalArray column 1.
            int index = GameData.Instance.curAnimalLevel;
            fileName = Data.animals[index];
            s = (Sprite)Resources.Load("picture/" + fileName, typeof(Sprite));
            GameData.Instance.curAnswer = Data.Instance.AnimalArray[index][1];
            initKeyboard(GameData.Instance.curAnswer, Data.animals.Length);
            if (s != null) { paint.sprite = s; paint.rectTransform.sizeDelta = new Vector2(594,520); }
        }

        // Runs after curAnswer is set in every mode, since slot visibility depends on its length.
        initAnswer(GameData.Instance.curAnswer);
    }

    /// <summary>
    /// Puts the answer's characters in first, then adds characters from other entries of the same
    /// mode until 24 keys exist. It then shuffles them and instantiates one key prefab per
    /// position.
    /// </summary>
    public void initKeyboard(string answer,int totalCount)//键盘最多24个字
    {
        //一定会先把正确答案放进键盘
        int a = answer.Length;
        // i counts filled keys; the answer characters are copied without a duplicate check, so a
        // repeated character gets a key for each occurrence.
        int i = 0;
        for(int j = 0; j < a; j++)
        {
            keyboardkeys[i] = answer.Substring(j, 1);
            i++;
        }

        for (int k = 0; k < 24; k++)
        {
            // a grows by k on each pass and wraps at totalCount; for a 4-character answer the
            // entries read are 4, 5, 7, 10, 14 and so on.
            a += k;
            if (a >= totalCount) { a %= totalCount; }
            //这里应该一次取出图片所包含的所有的字
            string s = string.Empty;//需要取出的成语
            if (GameData.Instance.curModel == 0)
            {
                s = Data.idioms[a];

            }
            else if (GameData.Instance.curModel == 1)
            {
                s = Data.Instance.HeadArray[a][1];
            }
            else if (GameData.Instance.curModel == 2)
            {
                s = Data.Instance.AnimalArray[a][1];
            }

            for (int j = 0; j < s.Length; j++)//循环，逐字放进键盘
            {
                //判断是否已经有这个字，解决了键盘里有重复字的问题
                bool isNew = true;
                for (int l = 0; l < i; l++)
                {
                    if (keyboardkeys[l] == s.Substring(j, 1))
                    {
                        isNew = false;
                        break;
                    }
                }

                if (isNew && i < 24)//如果这个字不重复，且小于最大值，就放进去
                {
                    keyboardkeys[i] = s.Substring(j, 1);
                    i++;
                }
            }
            if (i >= 24)//如果这次循环后，数量就大于等于最大值，就跳出循环
            {
                break;
            }
        }
        //打乱键盘里的字
        disruptedItems(keyboardkeys);


        //现在已经得到键盘数组了，开始放字
        Transform keyboard = transform.Find("keyboard");
        // Keys form a grid of 8 columns by 3 rows, 84 units apart horizontally and 78 vertically;
        // key 9 lands at (-210, 0).
        GameObject prefab = (GameObject)Resources.Load("Prefabs/keys");
        for (int j = 0; j < 24; j++)
        {
            GameObject key = Instantiate(prefab, keyboard);
            key.transform.localPosition = new Vector3(-294 + ((j % 8) * 84), 78 - ((j / 8) * 78));
            key.transform.Find("Text").GetComponent<Text>().text = keyboardkeys[j];
            // keys.keyClick parses this index text and passes it to keyClick.
            key.transform.Find("index").GetComponent<Text>().text = j + string.Empty;
            // The name key<j> is how keyClick, answerClick and doPrompt find the key to hide or
            // show.
            key.name = "key" + j;
        }
    }

    //数组洗牌，将里面的值交换顺序，让每个位置的字都随机
    public string[] disruptedItems(string[] arrays)
    {
        // Shuffles in place by swapping each position with Random.Range(0, Length-1), whose int
        // upper bound is exclusive, and returns the same array.
        string s = string.Empty;
        for (int i = 0; i < arrays.Length; i++)
        {
            int r = UnityEngine.Random.Range(0, arrays.Length-1);
            if (r != i)
            {
                s = arrays[i];
                arrays[i] = arrays[r];
                arrays[r] = s;
            }
        }
        return arrays;
    }

    public void keyClick(int index)
    {
        // Input is ignored after a correct answer; any other input restarts the idle timer.
        if (hasSuccess) { return; }

        cancelThinking();
        Sound.Instance.PlayEffect("click");
        // Fills the lowest empty slot within the answer length and hides the pressed key. If every
        // needed slot is already full, nothing is placed, but judgeAnswer still runs.
        for (int i = 0; i < GameData.Instance.curAnswer.Length; i++)//填在下标小的空里面
        {
            if (answer[i] == -1)
            {
                answer[i] = index;
                transform.Find("answer" + i).Find("Text").GetComponent<Text>().text = keyboardkeys[index];
                Transform keyboard = transform.Find("keyboard");
                keyboard.Find("key" + index).gameObject.SetActive(false);
                break;
            }
        }

        judgeAnswer();
    }

    public void judgeAnswer()
    {
        // Judges only once every slot the answer needs holds a key; a 3-character answer waits
        // until answer[0] to answer[2] are all set.
        int aLenght = GameData.Instance.curAnswer.Length;

        if (aLenght == 1 && answer[0] != -1) { doJudge(1); }
        else if (aLenght == 2 && answer[0] != -1 && answer[1] != -1) { doJudge(2); }
        else if (aLenght == 3 && answer[0] != -1 && answer[1] != -1 && answer[2] != -1) { doJudge(3); }
        else if (aLenght == 4 && answer[0] != -1 && answer[1] != -1 && answer[2] != -1 && answer[3] != -1) { doJudge(4); }
    }

    /// <summary>
    /// Compares each placed key's character with the answer character at the same position and
    /// stops at the first mismatch.
    /// </summary>
    public void doJudge(int length)
    {
        bool isRight = true;
        for (int j = 0; j < length; j++)
        {
            if (keyboardkeys[answer[j]] != GameData.Instance.curAnswer.Substring(j, 1))
            {
                isRight = false;
                break;
            }
        }

        if (isRight)
        {
            gotoSuccess();
        }
        else
        {
            gotoFail();
        }
    }

    /// <summary>
    /// Locks input, shows the success mark and triggers the NPC's right reaction. curCoin records
    /// the reward so ResultPanel can show it.
    /// </summary>
    public void gotoSuccess()
    {
        hasSuccess = true;
        transform.Find("success").gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcRight();
        Sound.Instance.PlayEffect("right");
        //更新关卡数
        if (GameData.Instance.curModel == 0)
        {
            // Rewards only a first clear. With Level 5, finishing curLevel 5 raises Level to 6 and
            // adds 3 coins, while replaying curLevel 2 changes neither.
            if (GameData.Instance.curLevel >= GameData.Instance.Level)
            {
                // Progress stops at the last index, but clearing the last level again still pays 3
                // coins, because curLevel still equals Level.
                if (GameData.Instance.curLevel < Data.idioms.Length - 1)
                {
                    GameData.Instance.Level++;
                }
                GameData.Instance.Coin += 3;
                GameData.Instance.curCoin = 3;
            }
        }else if (GameData.Instance.curModel == 1)
        {
            if (GameData.Instance.curHeadLevel >= GameData.Instance.LevelHead)
            {
                if (GameData.Instance.curHeadLevel < Data.Instance.HeadArray.Length - 1)
                {
                    GameData.Instance.LevelHead++;
                }
                GameData.Instance.Coin += 3;
                GameData.Instance.curCoin = 3;
            }
        }else if (GameData.Instance.curModel == 2)
        {
            if (GameData.Instance.curAnimalLevel >= GameData.Instance.LevelAnimal)
            {
                if (GameData.Instance.curAnimalLevel < Data.animals.Length - 1)
                {
                    GameData.Instance.LevelAnimal++;
                }
                GameData.Instance.Coin += 3;
                GameData.Instance.curCoin = 3;
            }
        }

        // gotoResult runs two seconds later, and hasSuccess keeps input locked until then.
        Invoke("gotoResult", 2);
    }

    /// <summary>
    /// Shows the fail mark without locking input; answerClick hides it again when any filled slot
    /// is cleared.
    /// </summary>
    public void gotoFail()
    {
        Sound.Instance.PlayEffect("wrong");
        GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcWrong();
        transform.Find("fail").gameObject.SetActive(true);
    }

    public void gotoResult()
    {
        Sound.Instance.PlayEffect("success");
        GameObject.Destroy(gameObject);
        PanelUtil.showPanel(PanelUtil.panel_result);
    }

    /// <summary>
    /// Button wrappers mapping answerClick1 to answerClick4 onto slots 0 to 3.
    /// </summary>
    public void answerClick1()
    {
        answerClick(0);
    }

    public void answerClick2()
    {
        answerClick(1);
    }

    public void answerClick3()
    {
        answerClick(2);
    }

    public void answerClick4()
    {
        answerClick(3);
    }

    /// <summary>
    /// Clears one slot: the key it held is shown again, the slot text is emptied and the success
    /// and fail marks are hidden.
    /// </summary>
    public void answerClick(int index)
    {
        if (hasSuccess) { return; }//答题成功的时候不允许操作
        cancelThinking();
        Sound.Instance.PlayEffect("click");
        // All four slots can only be filled for a 4-character answer, so the NPC is reset to idle
        // only in that case.
        if (answer[0] != -1 && answer[1] != -1 && answer[2] != -1 && answer[3] != -1)
        {
            GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcIdle();
        }

        if (answer[index] != -1)
        {
            Transform keyboard = transform.Find("keyboard");
            keyboard.Find("key" + answer[index]).gameObject.SetActive(true);
            transform.Find("answer" + index).Find("Text").GetComponent<Text>().text = string.Empty;
            answer[index] = -1;
            transform.Find("success").gameObject.SetActive(false);
            transform.Find("fail").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fixes the first slot that is empty or holds a wrong character. It takes the first key
    /// showing the expected character, clears the slot through answerClick, places that key and
    /// judges. Only one slot is fixed per call.
    /// </summary>
    public void doPrompt()
    {
        //找答案执行到到第几个，这次就执行那个
        for (int i = 0; i < 4; i++)
        {
            if (answer[i] == -1 || keyboardkeys[answer[i]] != GameData.Instance.curAnswer.Substring(i, 1))
            {
                for (int j = 0; j < 24; j++)
                {
                    if (GameData.Instance.curAnswer.Substring(i, 1) == keyboardkeys[j])
                    {
                        answerClick(i);
                        answer[i] = j;
                        transform.Find("answer" + i).Find("Text").GetComponent<Text>().text = keyboardkeys[j];
                        Transform keyboard = transform.Find("keyboard");
                        keyboard.Find("key" + j).gameObject.SetActive(false);
                        break;
                    }
                }

                judgeAnswer();
                break;
            }
        }
    }

    public void prompt()
    {
        if (hasSuccess) { return; }
        cancelThinking();
        // A hint costs 30 coins; with fewer, the ad offer panel opens if ads are open, otherwise a
        // toast is shown.
        if (GameData.Instance.Coin >= 30)
        {
            GameData.Instance.Coin -= 30;
            // The coins were deducted directly in GameData, so the coin layer is told to re-read
            // the total.
            updateCoin();
            doPrompt();
        }
        else
        {
            Sound.Instance.PlayEffect("click");
            if (GameData.Instance.getAdOpen()) { PanelUtil.showPanel(PanelUtil.panel_ad); }
            else { PanelUtil.showToast("金币不足"); }
        }
    }

    /// <summary>
    /// Called on every input so that the NPC only thinks after three quiet seconds.
    /// </summary>
    public void cancelThinking()
    {
        if (hasThinking) { GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcIdle(); }//如果目前正在思考，就取消思考表情
        else { CancelInvoke("startThinking"); }//如果目前等待思考结束，就取消等待
        penddingThinking();//不管正在思考还是等待，都要重新启动等待
    }

    /// <summary>
    /// Schedules startThinking in three seconds; cancelThinking cancels this Invoke if it is still
    /// pending.
    /// </summary>
    public void penddingThinking()
    {
        hasThinking = false;
        Invoke("startThinking", 3);
    }

    /// <summary>
    /// Reached only when no input arrived during the three seconds since the last restart.
    /// </summary>
    public void startThinking()
    {
        hasThinking = true;
        GameObject.FindGameObjectWithTag("NPC").GetComponent<NPC>().npcThinking();
    }
}
