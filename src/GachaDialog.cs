/*
 * Presents a gacha result. Init parks backFrame 1200 units up; Open scales it in from zero while
 * spinning it 720° over 0.3 s and plays the result sound as it lands; Close slides it back up.
 * PopPen places a copy of the prize under PenPos and fills the name and comment from
 * GachaSetting.EraserTable. While that copy exists, Update lets a drag that began on hitCheck
 * rotate PenPos, and DeleteEraser removes the copy, which stops the drag handling.
 */
using UnityEngine;

public class GachaDialog : MonoBehaviour {

    public Scene_Gacha sceneGacha;

    public GameObject DialogPos;
    public GameObject PenPos;
    GameObject createEraser;

    public TextMesh comment;
    public TextMesh name;

    bool mTouchFlg;

    public GameObject hitCheck;

    public GameObject colorMark;

    // Use this for initialization
    void Start () {
        Init();

        // retryButton pulses between its current scale and 0.9 every 0.5 s, ping-ponging with no
        // end.
        iTween.ScaleTo(retryButton, iTween.Hash("x",0.9,"y",0.9,"time",0.5f,"islocal",true,"EaseType", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
    }
	
    public void Init () {
        backFrame.transform.localPosition = new Vector3(0, 1200, 0);
        CalcManager.mCalcVector3.x = 40;
        CalcManager.mCalcVector3.y = 240;
        CalcManager.mCalcVector3.z = 20;
        HideEffect();
    }

    public GameObject PopEffect;
    public GameObject backFrame;
    public GameObject retryButton;
    public GameObject titleFrame;


    void Update () {
        if (createEraser == null)
        {
            return;
        }

        // A held touch over hitCheck arms dragging. Dragging then continues while the touch is
        // held, even off the object, and ends on release.
        if (SingletonCustom<TouchManager>.Instance.TouchFlg(0))
        {
            if (SingletonCustom<TouchManager>.Instance.CheckHitObject(hitCheck, 0))
            {
                mTouchFlg = true;
            }
        } else
        {
            mTouchFlg = false;
        }

        if (mTouchFlg)
        {
            // Vertical pointer movement turns PenPos about x, and horizontal movement turns it
            // about y with the sign flipped.
            CalcManager.mCalcVector3.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            CalcManager.mCalcVector3.y = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
            CalcManager.mCalcVector3.z = 0;
            PenPos.transform.Rotate(CalcManager.mCalcVector3);
        }
    }

    public void Open()
    {
        backFrame.transform.localPosition = new Vector3(0,0,0);
        backFrame.transform.localScale = new Vector3(0, 0, 1);
        iTween.ScaleTo(backFrame, iTween.Hash("x", 1, "y", 1, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.RotateAdd(backFrame, iTween.Hash("z", 720, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        Invoke("DelaySePlay", 0.3f);       
    }

    void DelaySePlay()
    {
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GACHA_RESULT );
    }

    public void Close()
    {
        iTween.MoveTo(backFrame, iTween.Hash("y", 1200, "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
    }
    
    public void PopPen(GameObject obj, int _index, GameSaveData.RACKET_COLOR_TYPE _color)
    {
        // The colour mark shows for any colour other than COLOR_0.
        if (_color == GameSaveData.RACKET_COLOR_TYPE.COLOR_0)
        {
            colorMark.SetActive(false);
        } else
        {
            colorMark.SetActive(true);
        }

        PenPos.transform.localRotation = new Quaternion();
        CalcManager.mCalcVector3.x = 40;
        CalcManager.mCalcVector3.y = 240;
        CalcManager.mCalcVector3.z = 20;
        createEraser = Instantiate(obj, PenPos.transform.position, new Quaternion());
        // The copy loses its Rigidbody so physics no longer moves it under PenPos, and it is
        // enlarged 350 times for display.
        Destroy(createEraser.GetComponent<Rigidbody>());
        createEraser.transform.parent = PenPos.transform;
        createEraser.transform.localPosition = Vector3.zero;
        createEraser.transform.eulerAngles = new Vector3(-20, -150, 40);
        createEraser.transform.localScale = (Vector3.one * 350);
        // Layer 13 is set on the copy and on each child that GetChildren(false) returns.
        createEraser.gameObject.layer = 13;
        foreach (GameObject child in createEraser.GetChildren(false))
        {
            child.gameObject.layer = 13;
        }
        comment.text = GachaSetting.EraserTable[_index].comment;
        name.text = GachaSetting.EraserTable[_index].name;
    }

    public void DeleteEraser()
    {
        // Clearing the reference makes Update return early.
        Destroy(createEraser);
        createEraser = null;
    }

    public void ShowEffect()
    {
        PopEffect.SetActive(true);
    }

    public void HideEffect()
    {
        PopEffect.SetActive(false);
    }
}
