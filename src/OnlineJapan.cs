/*
 * Drives the map shown while a rival is searched for: Update jumps the marker to a random entry of
 * addressPos every RANDOM_INTERVAL seconds while isRandom is set, SetAddress stops it on one
 * entry, and Zoom tweens the map so that entry ends up at defaultPos. DefaultPos undoes all of
 * this using the pose captured in Awake.
 */
using UnityEngine;

/// <summary>
/// 対戦相手を探す時の日本地図。探している間は目印が都道府県をランダムに回り、
/// 見つかったら相手の住所に止まって、そこへズームする
/// </summary>
public class OnlineJapan : MonoBehaviour
{
	[SerializeField, Header("地図")]
	private Transform map;

	[SerializeField, Header("都道府県の位置(AddressList順、地図の中の座標)")]
	private Vector3[] addressPos;

	[SerializeField, Header("目印")]
	private Transform target;

	[SerializeField, Header("目印のエフェクト")]
	private ParticleSystem targetEffect;

	[Header("フェードエフェクト")]
	public ParticleSystem fadeEffect;

	[SerializeField, Header("ズームの倍率")]
	private float ZOOM_SCALE = 3.0f;

	[SerializeField, Header("ズームの時間")]
	private float ZOOM_TIME = 1.0f;

	[SerializeField, Header("ルーレットの間隔")]
	private float RANDOM_INTERVAL = 0.1f;

	//	地図の元の位置と大きさ
	private Vector3 defaultPos;
	private Vector3 defaultScale;

	private int address;
	private bool isRandom;
	private float randomTime;

	void Awake()
	{
		// Captured once here, so DefaultPos and Zoom always work from the pose set in the scene,
		// never from a zoomed one.
		defaultPos = map.localPosition;
		defaultScale = map.localScale;
	}

	void Update()
	{
		if( !isRandom )
		{
			return;
		}

		//	ルーレット
		randomTime -= Time.deltaTime;
		if( randomTime <= 0 )
		{
			randomTime = RANDOM_INTERVAL;
			// Random.Range with ints excludes the upper bound, so every index of addressPos can be
			// picked.
			SetTarget( Random.Range( 0, addressPos.Length ) );
		}
	}

	/// <summary>
	/// 元の表示に戻す
	/// </summary>
	public void DefaultPos()
	{
		isRandom = false;
		// Stopping the tweens first keeps a running zoom from moving the map again after it is
		// reset.
		iTween.Stop( map.gameObject );
		map.localPosition = defaultPos;
		map.localScale = defaultScale;
		target.gameObject.SetActive( false );
		targetEffect.Stop();
		fadeEffect.Stop();
	}

	/// <summary>
	/// 探している間のルーレットを始める
	/// </summary>
	public void RandomStart()
	{
		isRandom = true;
		// Zero makes the first Update pick a prefecture at once instead of waiting one interval.
		randomTime = 0;
		target.gameObject.SetActive( true );
	}

	/// <summary>
	/// 目印を住所(AddressListの番号)に止める
	/// </summary>
	public void SetAddress( int _address )
	{
		isRandom = false;
		SetTarget( _address );
		target.gameObject.SetActive( true );
	}

	private void SetTarget( int _address )
	{
		// Clamping puts an address past either end on the first or last entry, e.g. -2 becomes 0.
		address = Mathf.Clamp( _address, 0, addressPos.Length - 1 );
		target.localPosition = addressPos[address];
	}

	/// <summary>
	/// 目印の住所が真ん中になるようにズーム
	/// </summary>
	public void Zoom()
	{
		// With defaultScale 1, ZOOM_SCALE 3 and an address at (2,1), the map moves to defaultPos
		// minus (6,3), so the scaled point sits at defaultPos; z is reset so the depth does not
		// change.
		Vector3 pos = defaultPos - Vector3.Scale( addressPos[address], defaultScale ) * ZOOM_SCALE;
		pos.z = defaultPos.z;
		iTween.MoveTo( map.gameObject, iTween.Hash( "position", pos, "time", ZOOM_TIME, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.ScaleTo( map.gameObject, iTween.Hash( "scale", defaultScale * ZOOM_SCALE, "time", ZOOM_TIME, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
	}

	public void StartTargetEffect()
	{
		targetEffect.transform.position = target.position;
		targetEffect.Play();
	}

	public void StartFadeEffect()
	{
		fadeEffect.Play();
	}
}
