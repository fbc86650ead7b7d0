/*
 * Runs one round of the card-matching game. rePlay builds the board prefab chosen by
 * SelectLevelContorl.level, getRandCardID picks which sprites appear, and rePlay then deals each
 * id to at most two cards. Once isStart is set from outside, Update runs the timer and polls
 * setWin, which ends the round when the board has no cards left. showWin records the best time per
 * level in PlayerPrefs and counts wins toward unlocking the next board size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
	public static GameControl instance;
	//card背面的图片
	public Sprite s_cardBase;
	private GridLayoutGroup glg;
	public GameObject[] cardsViews;

	[System.Serializable]
	public class CardsSprite
	{
		public Sprite[] cardSprite;
	}

	[SerializeField]
	[Header("0-americaW,1-americaE,2-utah,3-canada,4-soAmerica,5-europe,6-asia")]
	public CardsSprite[] cardSprite;

	public Transform cardView;

	[HideInInspector]
	public CardControl select1;
	[HideInInspector]
	public CardControl select2;

	public Text t_time;
	private float gTime;
	[HideInInspector]
	public bool isStart = false;

	[Space(10)]
	public GameObject p_win;
	public Text t_yourTime, t_bestTime;
	private bool isWin;

	[Space(10)]
	public GameObject eff_lihua_1;
	public GameObject eff_lihua_2;

	private int viewCount;

	[HideInInspector]
	public List<CardControl> deletCardsList = new List<CardControl>();

	private List<int> idList = new List<int>();
	//每一个元素最大计数为2
	private int[] idListCount;

	[HideInInspector]
	public List<Sprite> cardsSpriteList = new List<Sprite>();

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		StartCoroutine(rePlay());
	}

	void Update()
	{
		if (isStart && !isWin)
		{
			gTime += Time.deltaTime;
			t_time.text = gTime.ToString("f2");
			// setWin is polled every frame while the clock runs, so the timer stops on the frame
			// the last card is gone.
			if (!isWin)
			{
				setWin();
			}
		}
	}

	public void clickReplay()
	{
		StartCoroutine(rePlay());
	}

	public void clickBack()
	{
		LoadLevel.loadNewLevel(LoadLevel.SceneName.Lobby.ToString());
	}

	public IEnumerator rePlay()
	{
		yield return new WaitForEndOfFrame();
		p_win.SetActive(false);
		t_time.text = "0.00s";
		gTime = 0;
		viewCount = 0;
		isStart = false;
		isWin = false;
		for (int i = cardView.childCount - 1; i >= 0; i--)
		{
			Destroy(cardView.GetChild(i).gameObject);
		}
		GameObject view = Instantiate(cardsViews[SelectLevelContorl.level]);
		view.transform.SetParent(cardView);
		view.transform.localScale = Vector3.one;
		(view.transform as RectTransform).anchoredPosition3D = new Vector3(0, 0, 0);
		glg = view.GetComponent<GridLayoutGroup>();
		viewCount = view.transform.childCount;
		// The grid is enabled only long enough to place the cards, then disabled two frames later
		// so later removals do not shift the remaining cards.
		glg.enabled = true;
		getRandCardID();
		for (int i = 0; i < view.transform.childCount; i++)
		{
			GameObject cardView = view.transform.GetChild(i).gameObject;
			bool isChangeOther = true;
			// Picks random slots until one has room; when every slot already holds two cards the
			// loop exits and this card gets no sprite, e.g. the last card of an odd-sized board.
			while (isChangeOther)
			{
				int RandomID = Random.Range(0, idList.Count);
				int id = idList[RandomID];
				if (idListCount[RandomID] < 2)
				{
					idListCount[RandomID]++;
					cardView.GetComponent<CardControl>().setSprite(id);
					break;
				}
				else
				{
					isChangeOther = false;
					for (int j = 0; j < idListCount.Length; j++)
					{
						if (idListCount[j] < 2)
						{
							isChangeOther = true;
						}
					}
				}
			}

		}
		yield return new WaitForEndOfFrame();
		glg.SetLayoutHorizontal();
		yield return new WaitForEndOfFrame();
		glg.enabled = false;
	}

	private void getRandCardID()
	{
		idList.Clear();
		cardsSpriteList.Clear();
		List<IdList> listIdList = new List<IdList>();
		int index = 0;
		// Region 7 pools the sprites of every region; any other value selects one CardsSprite
		// entry.
		if (SelectLevelContorl.regionIndex == 7)
		{
			for (int j = 0; j < cardSprite.Length; j++)
			{
				for (int i = 0; i < cardSprite[j].cardSprite.Length; i++)
				{
					cardsSpriteList.Add(cardSprite[j].cardSprite[i]);
				}
			}
		}
		else
		{
			for (int i = 0; i < cardSprite[SelectLevelContorl.regionIndex].cardSprite.Length; i++)
			{
				cardsSpriteList.Add(cardSprite[SelectLevelContorl.regionIndex].cardSprite[i]);
			}
		}
		// Draws viewCount/2 ids. index is a round number that rises each time the list length
		// reaches a multiple of the pool size, so an id can repeat only in a later round. E.g. 3
		// sprites and 8 cards: round 0 takes 3 distinct ids, then round 1 adds a fourth that may
		// repeat one of them.
		while (true)
		{
			bool isRepeat = false;
			if (listIdList.Count < viewCount / 2)
			{
				int RandomID = Random.Range(0, cardsSpriteList.Count);
				for (int i = 0; i < listIdList.Count; i++)
				{
					if (RandomID == listIdList[i].id && listIdList[i].index == index)
					{
						isRepeat = true;
						break;
					}
				}
				if (!isRepeat)
				{
					IdList id = new IdList();
					id.id = RandomID;
					id.index = index;
					listIdList.Add(id);
				}
				if (listIdList.Count % cardsSpriteList.Count == 0)
				{
					index++;
				}
			}
			else
			{
				break;
			}
		}
		foreach (IdList idList in listIdList)
		{
			this.idList.Add(idList.id);
		}
		idListCount = new int[this.idList.Count];
	}

	public class IdList
	{
		public int id = -1;
		public int index = -1;
	}

	public void setWin()
	{
		// The win test is that the board object under cardView has no children left.
		if (cardView.GetChild(0).childCount <= 0)
		{//游戏胜利了
			isWin = true;
			showWin();
		}
	}

	public void showWin()
	{
		FrameworkInit.instance.showAds(0);
		p_win.SetActive(true);
		// A stored 0 means no best time yet, so the first win always records.
		float bestTime = PlayerPrefs.GetFloat("bestTime" + SelectLevelContorl.level, 0);
		if (bestTime == 0)
		{
			PlayerPrefs.SetFloat("bestTime" + SelectLevelContorl.level, gTime);
			bestTime = gTime;
		}
		else if (gTime < bestTime)
		{
			PlayerPrefs.SetFloat("bestTime" + SelectLevelContorl.level, gTime);
			bestTime = gTime;
		}
		t_yourTime.text = gTime.ToString("f2") + "  Seconds";
		t_bestTime.text = bestTime.ToString("f2") + "  Seconds";
		if (SelectLevelContorl.level > 3)
		{
			eff_lihua_2.SetActive(true);
		}
		else
		{
			eff_lihua_2.SetActive(false);
		}
		if (SelectLevelContorl.level == 3 && GameData.isUnlock_8x8 == 0)
		{
			// Winning board 3 more than needCountUnlock times (the 51st win) unlocks the next
			// tier; levels 4 to 6 chain the same way to the following tiers.
			GameData.isPlayCount_6x6++;
			if (GameData.isPlayCount_6x6 > FrameworkInit.needCountUnlock)
			{
				GameData.isUnlock_8x8 = 1;
			}
		}
		if (SelectLevelContorl.level == 4 && GameData.isUnlock_8x9 == 0)
		{
			GameData.isPlayCount_8x8++;
			if (GameData.isPlayCount_8x8 > FrameworkInit.needCountUnlock)
			{
				GameData.isUnlock_8x9 = 1;
			}
		}
		if (SelectLevelContorl.level == 5 && GameData.isUnlock_9x10 == 0)
		{
			GameData.isPlayCount_8x9++;
			if (GameData.isPlayCount_8x9 > FrameworkInit.needCountUnlock)
			{
				GameData.isUnlock_9x10 = 1;
			}
		}
		if (SelectLevelContorl.level == 6 && GameData.isUnlock_10x10 == 0)
		{
			GameData.isPlayCount_9x10++;
			if (GameData.isPlayCount_9x10 > FrameworkInit.needCountUnlock)
			{
				GameData.isUnlock_10x10 = 1;
			}
		}
		GameData.saveGameData();
	}
}
