/*
 * Runs the flip, match and removal animations for one card of a memory game, using DOTween and the
 * shared selection state in GameControl.instance. touchDown first turns a mismatched face-up pair
 * back down, then flips the touched card edge-on and calls rotationCardStep_1. That step shows the
 * face and stores the card in the first free slot, select1 or select2. Once the card is back flat,
 * match checks the pair: equal ids are queued in deletCardsList and faded out, while unequal ones
 * stay face-up until the next touch.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//翻牌的那些動畫
public class CardControl : MonoBehaviour
{
    [HideInInspector]
    public Sprite s_card; //卡片背面
    [HideInInspector]
    public int id; //號碼

    Image i_image; //Image
    /// <summary>
    /// True only while the touched card is already one of the two selections; it skips the edge-on
    /// half-turn and stops resetStatus from turning this card down.
    /// </summary>
    protected bool isSameCard = false; //判斷是否為同一張牌

    void Awake ()
    {
        i_image = transform.GetComponent<Image>();
    }

    void Start()
    {

    }

    public void setSprite (int id)
    {
        this.id = id;
        // The same id picks the face sprite and is the value match compares.
        s_card = GameControl.instance.cardsSpriteList[id];
    }

    public void touchDown ()
    {
        //開始遊戲
        GameControl.instance.isStart = true;

        // Both flags are cleared before this card is checked, so only the card just touched can
        // carry the flag.
        if (GameControl.instance.select1)
        {
            GameControl.instance.select1.isSameCard = false;
        }
        if (GameControl.instance.select2)
        {
            GameControl.instance.select2.isSameCard = false;
        }

        if (GameControl.instance.select1 == this)
        {
            GameControl.instance.select1.isSameCard = true;
        }
        else if (GameControl.instance.select2 == this)
        {
            GameControl.instance.select2.isSameCard = true;
        }
        
        //已選兩張牌但沒有配對成功時，翻回這兩張牌
        if (GameControl.instance.select1 && GameControl.instance.select2)
        {
            if (GameControl.instance.select1.id != GameControl.instance.select2.id)
            {
                GameControl.instance.select1.resetStatus();
                GameControl.instance.select2.resetStatus();

                GameControl.instance.select1 = null;
                GameControl.instance.select2 = null;

            }
        }

        if (!isSameCard)
        {
            MusicControl.instance.playSound(MusicControl.soundName.ui_click);
            transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f).OnComplete(() => rotationCardStep_1());
        }
        else
        {
            rotationCardStep_1(false);
        }
        
    }

    private void rotationCardStep_1 (bool isRotation = true)
    {
        if(isRotation)
        {
            // Jumping to -90 makes the turn back to 0 look like the second half of the same flip.
            transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
        }
        //翻面
        if (GameControl.instance.select1 == null)
        {
            i_image.sprite = s_card;
            GameControl.instance.select1 = this;
        }
        else if (GameControl.instance.select1 != this && GameControl.instance.select2 == null)
        {
            i_image.sprite = s_card;
            GameControl.instance.select2 = this;
        }

        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).OnComplete(() => match());
    }

    private void match ()
    {
        // An unequal pair returns here and stays face-up.
        if(GameControl.instance.select1 && GameControl.instance.select2)
        {
            if (GameControl.instance.select1.id == GameControl.instance.select2.id)
            {
                GameControl.instance.deletCardsList.Add(GameControl.instance.select1);
                GameControl.instance.deletCardsList.Add(GameControl.instance.select2);

                GameControl.instance.select1 = null;
                GameControl.instance.select2 = null;
            }
            else
            {
                return;
            }
        }

        //消除消除
        for (int i = 0; i < GameControl.instance.deletCardsList.Count; i++)
        {
            GameControl.instance.deletCardsList[i].setFadout();
        }

        GameControl.instance.deletCardsList.Clear();
    }

    public void resetStatus ()
    {
        if(!isSameCard)
        {
            transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f).OnComplete(() => resetRotationCardStep_1());
        }
        
    }

    private void resetRotationCardStep_1()
    {        
        i_image.sprite = GameControl.instance.s_cardBase;
        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);
    }

    public void setFadout()
    {
        //淡出後刪除
        i_image.DOFade(0, 0.2f).OnComplete(() => {
            Destroy(gameObject);
        });
    }

    
}
