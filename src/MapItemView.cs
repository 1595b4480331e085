/*
 * Draws one node of the level map, styled by how its index compares with DataManager.MapIndex, the
 * current level. InitUI places the node on a zigzag, fills in its number, name and optional reward
 * card, and sets the passed, current or locked look. UpdateUI re-applies only the parts that
 * depend on progress. Only the current node's button is interactable. Select loads the GameManager
 * with the current map's opponent data and opens the prepare view.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MapItemView : BaseView
{
    private Image line;
    private GameObject select;
    private Transform selectfx;
    private Transform selectmark;
    private Button selectbtn;
    private Image bg;
    private GameObject pass;
    private GameObject lockobj;
    private Text num;
    private Text mapname;
    private GameObject reward;
    private Image cardicon;
    private Text cardquality;
    private Text cardname;

    private int index;

    private void Awake()
    {
        line = this.GetChildComponent<Image>("line", true);
        select = GetChild("select", true);
        selectfx = GetChild("fx", select, true).transform;
        selectmark = GetChild("mark", select, true).transform;
        selectbtn = this.GetChildComponent<Button>("selectbtn", true);
        selectbtn.onClick.AddListener(() =>
        {
            Select();
        });
        bg = selectbtn.GetComponent<Image>();
        pass = GetChild("pass", true);
        lockobj = GetChild("lock", true);
        num = this.GetChildComponent<Text>("num", true);
        mapname = this.GetChildComponent<Text>("name", true);
        reward = GetChild("reward", true);
        cardicon = this.GetChildComponent<Image>("card", reward, true);
        cardquality = this.GetChildComponent<Text>("quality", reward, true);
        cardname = this.GetChildComponent<Text>("name", reward, true);
    }

    public void InitUI(int index)
    {
        this.index = index;

        // X alternates between -200 and 200 by parity, and Y rises 500 per node from -37250. Index
        // 0 is placed at (-200, -37250) and index 3 at (200, -35750).
        transform.localPosition = new Vector3(200 * (index % 2 == 0 ? -1 : 1), -37250) + Vector3.up * 500 * index;

        // The node at index 149 gets no connecting line.
        line.gameObject.SetActive(index != 149);
        // The line keeps its normal material only after a passed node; the current and locked
        // nodes use the disabled material.
        line.material = index < Singleton<DataManager>.Get().MapIndex ? null : Singleton<UIManager>.Get().UIData.Mat_UI_DisableState;
        // The angle flips with parity so the line points toward the next node on the other side of
        // the zigzag.
        line.transform.localEulerAngles = index % 2 == 0 ? Vector3.forward * -130 : Vector3.forward * -50;

        select.SetActive(index == Singleton<DataManager>.Get().MapIndex);
        if (index == Singleton<DataManager>.Get().MapIndex)
        {
            // Both tweens loop without end, one spinning the effect every 30 s and one bobbing the
            // marker.
            selectfx.DORotate(Vector3.forward * -360, 30).SetEase(Ease.Linear).SetLoops(-1);
            selectmark.DOLocalMoveY(320, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
        }

        // Select reads MapIndex rather than this node's index; the two match for the only node
        // that can be clicked.
        selectbtn.interactable = index == Singleton<DataManager>.Get().MapIndex;
        // The background is greyed only for locked nodes; passed and current ones keep their
        // normal look.
        bg.material = index > Singleton<DataManager>.Get().MapIndex ? Singleton<UIManager>.Get().UIData.Mat_UI_DisableState : null;

        pass.SetActive(index < Singleton<DataManager>.Get().MapIndex);
        lockobj.SetActive(index > Singleton<DataManager>.Get().MapIndex);

        num.text = (index + 1).ToString();
        num.color = index < Singleton<DataManager>.Get().MapIndex ? UIConstants.Color_Map_Pass : index == Singleton<DataManager>.Get().MapIndex ? UIConstants.Color_Map_Current : UIConstants.Color_Map_Lock;

        mapname.text = Singleton<DataManager>.Get().MapDatas[index].Name;

        // A RewardCardId of 0 means the node has no reward. Other ids count from 1, hence the -1
        // when indexing DinosaurDatas.
        if (Singleton<DataManager>.Get().MapDatas[index].RewardCardId != 0)
        {
            reward.SetActive(true);

            // The reward badge sits on the same side of the zigzag as its node.
            reward.transform.localPosition = new Vector3(265 * (index % 2 == 0 ? -1 : 1), 150);

            cardicon.sprite = Singleton<DataManager>.Get().DinosaurDatas[Singleton<DataManager>.Get().MapDatas[index].RewardCardId - 1].Card;
            cardquality.text = Singleton<DataManager>.Get().DinosaurDatas[Singleton<DataManager>.Get().MapDatas[index].RewardCardId - 1].Quality + "卡";
            cardname.text = Singleton<DataManager>.Get().DinosaurDatas[Singleton<DataManager>.Get().MapDatas[index].RewardCardId - 1].Name;
        }
    }

    public void Select()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySound(Audio_Type_Enum.Audio_Type_Click);

        SingletonMonoBehaviour<GameManager>.Get().GameMode = GameMode.GameMode_Map;

        SingletonMonoBehaviour<GameManager>.Get().EnemyName = mapname.text;
        // Reward, card id, card count and power all come from DataManager for the current map.
        SingletonMonoBehaviour<GameManager>.Get().EnemyReward = Singleton<DataManager>.Get().GetMapReward();
        SingletonMonoBehaviour<GameManager>.Get().EnemyCardId = Singleton<DataManager>.Get().MapDatas[Singleton<DataManager>.Get().MapIndex].CardId;
        SingletonMonoBehaviour<GameManager>.Get().EnemyCardCount = Singleton<DataManager>.Get().MapDatas[Singleton<DataManager>.Get().MapIndex].CardCount;
        SingletonMonoBehaviour<GameManager>.Get().EnemyPower = Singleton<DataManager>.Get().GetEnemyPower();

        Singleton<UIManager>.Get().CreateView(UI_Type_Enum.E_Prepare);

        // Once the prepare view is open, a CloseView notification is sent.
        Singleton<UINotify>.Get().SendNotification(UIEvent.CloseView);
    }

    /// <summary>
    /// Position, line visibility and angle, texts and the reward badge are left as InitUI set them;
    /// only the visuals that depend on progress are updated.
    /// </summary>
    public void UpdateUI()
    {
        line.material = index < Singleton<DataManager>.Get().MapIndex ? null : Singleton<UIManager>.Get().UIData.Mat_UI_DisableState;

        select.SetActive(index == Singleton<DataManager>.Get().MapIndex);
        if (index == Singleton<DataManager>.Get().MapIndex)
        {
            // Each call that finds this node current starts another pair of looping tweens.
            selectfx.DORotate(Vector3.forward * -360, 30).SetEase(Ease.Linear).SetLoops(-1);
            selectmark.DOLocalMoveY(320, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
        }

        selectbtn.interactable = index == Singleton<DataManager>.Get().MapIndex;
        // Same rule as in InitUI, written the other way round: only locked nodes are greyed.
        bg.material = index <= Singleton<DataManager>.Get().MapIndex ? null : Singleton<UIManager>.Get().UIData.Mat_UI_DisableState;

        pass.SetActive(index < Singleton<DataManager>.Get().MapIndex);
        lockobj.SetActive(index > Singleton<DataManager>.Get().MapIndex);

        num.color = index < Singleton<DataManager>.Get().MapIndex ? UIConstants.Color_Map_Pass : index == Singleton<DataManager>.Get().MapIndex ? UIConstants.Color_Map_Current : UIConstants.Color_Map_Lock;
    }
}
