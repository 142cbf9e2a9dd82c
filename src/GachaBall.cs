/*
 * Simulates the gacha scene's ball on a table-tennis style desk. Physics moves it, and each frame
 * Update uses its local position to set its perspective scale, the placement and texture offsets
 * of its desk and floor shadows, and IsSmash. OnCollisionEnter and OnTriggerEnter count desk
 * bounces and raise isPointConfirmed on a second bounce, a toss-serve desk hit or the PointChecker
 * trigger, while SetRacketHit records the racket that struck it. The public hitEnable flag gates
 * collisions and racket hits: a net or racket hit clears it, and GachaBallToss.Toss sets it again.
 * Awake caches renderers before calling Init, so the serialized references must be assigned.
 */
using UnityEngine;

public class GachaBall : MonoBehaviourExtension {
    //--------------------------------------------------------
    // 定数
    //--------------------------------------------------------
    // ボールの大きさ（半径）
    public readonly float BALL_RAD = 0.01f;
    /// <summary>
    /// SetColor has cases only for Normal (white) and Boss (orange), so SILVER keeps whatever base
    /// colour was set before.
    /// </summary>
    public enum ColorType
    {
        Normal,
        Boss,
        SILVER
    }
    // この範囲を超えると影ポリが表示される
    private readonly Vector3 SHADOW_AREA = new Vector3( 2.55f, 0f, 3.555f );
    // 影ポリの出現位置の四角形の座標
    private readonly Vector3 SHADOW_LIMIT_AREA = new Vector3(2.43f, 0f, 3.435f);
    // バウンド位置の四角形の座標
    private readonly Vector3 BOUND_LIMIT_AREA = new Vector3( 2.34f, 0f, 3.335f );

    /// <summary>
    /// Width of the fade band. SHADOW_AREA minus this equals SHADOW_LIMIT_AREA on both axes (2.55 -
    /// 0.12 = 2.43, 3.555 - 0.12 = 3.435), so Update's UV offset starts from zero exactly at the
    /// threshold.
    /// </summary>
    private readonly float SHADOW_RAD = 0.12f;
    /// <summary>
    /// Desk half extents in x and z; Update holds the shadow at these edges and moves the floor
    /// shadow under the ball beyond them.
    /// </summary>
    private readonly float SHADOW_DESK_WIDTH = 2.37f;
    private readonly float SHADOW_DESK_HEIGHT = 3.35f;
    public static readonly Vector3 POS_DEFAULT = new Vector3( 10f, 8.2f, -3.44f );

    //--------------------------------------------------------
    // SerializeField
    //--------------------------------------------------------
    [ SerializeField, Header( "影レンダラ" ) ]
    private Renderer rendererShadow;

    [ SerializeField, Header( "床影レンダラ" ) ]
    private Renderer rendererFloorShadow;

    [ SerializeField, Header( "バウンド位置用板ポリ" ) ]
    private Transform boundPoint;

    [ SerializeField, Header( "リジッドボディ" ) ]
    private Rigidbody rigid;

    [ SerializeField, Header( "スマッシュエフェクト" ) ]
    private GameObject smashEffect;

    [ SerializeField, Header( "トレイルエフェクト" ) ]
    private GameObject trailEffect;

    //--------------------------------------------------------
    // プロパティ
    //--------------------------------------------------------
    public Rigidbody Rigid {
        get{ return rigid; }
        set{ rigid = value; }
    }

    public Material Mat {
        get{ return mat; }
        set{ mat = value; }
    }
    // バウンド回数
    public int BoundCnet{
        get{ return boundCnt; }
        set{ boundCnt = value; }
    }

    public bool IsCheckServe {
        get{ return isCheckServe; }
    }

    /// <summary>
    /// Raised by Update once local y reaches 7.7 and cleared by Init.
    /// </summary>
    public bool IsSmash { get; set; }
    //--------------------------------------------------------
    // private メンバ変数
    //--------------------------------------------------------
    // 影のＵＶオフセット量
    Vector2 shadowOffset;
    // バウンド位置表示用メッシュレンダラ
    MeshRenderer boundPointMeshRenderer;
    // このボールのマテリアル
    Material mat;
    // ボールの色
    Color baseBallColor = Color.white;
    // ボールのアウトラインの色
    Color baseOutLineColor = Color.black;
    // 最後にあたったラケット
    int lastTouchRacktNo = 0;
    // ボールの残像の配列
    TrailRenderer[]arrayTrail = new TrailRenderer[ 2 ];
    // バウンド回数
    int boundCnt = 0; 
    // 落ちた位置のラケット
    int boundPosRacket = -1;
    // サーブかどうかのチェック
    bool isCheckServe = true;
    // サーブ時ネットを超えた時
    bool isServeBound = false;
    // ポイントが確定したかどうか
    bool isPointConfirmed = false;
    // トスサーブしたかどうか
    bool isToss = false;

    bool isNet = false;

    /// <summary>
    /// OnCollisionEnter and SetRacketHit check this first. A net or racket hit sets it false, and
    /// both methods then do nothing until it is set true again, as GachaBallToss.Toss does.
    /// </summary>
    public bool hitEnable = true;

    //--------------------------------------------------------
    // 関数
    //--------------------------------------------------------
    //--------------------------------------------------------
    //	@brief	衝突判定
    //	@param	Collision	_col	衝突情報
    //	@retval	None
    //--------------------------------------------------------
    void OnCollisionEnter( Collision _col ) {
        if ( ! hitEnable) return;

        if (_col.transform.name.Contains("net"))
        {
            hitEnable = false;
            isNet = true;
            CreateCrashEffect();
        }
        //オブジェクトの名前に「fbx_Desk」がついているか調べる
        if ( _col.transform.name.Contains( "fbx_Desk" ) ) {
            // トスサーブで台に当たった
            if ( isToss ) {
                // On a toss serve the first desk contact settles the point, and no bounce is
                // counted or shown.
                isPointConfirmed = true;
            } else {
                // バウンド位置用四角形の座標にリミット
                boundPoint.SetLocalPositionX( Mathf.Clamp( this.transform.localPosition.x, -BOUND_LIMIT_AREA.x, BOUND_LIMIT_AREA.x ) );
                // The marker is clamped to the ±2.34 by ±3.335 rectangle, so a contact at x 2.5
                // puts it on the desk edge at 2.34.
                boundPoint.SetLocalPositionZ( Mathf.Clamp( this.transform.localPosition.z, -BOUND_LIMIT_AREA.z, BOUND_LIMIT_AREA.z ) );
                // バウンド位置を波紋にして表示してみる
                boundPoint.GetComponent< BoundPoint >().SetWave();
                // UVをオフセット
                boundPointMeshRenderer.material.mainTextureOffset = shadowOffset;
                // 表示
                boundPointMeshRenderer.enabled = true;

                // SEを鳴らす
                SingletonCustom< AudioManager >.Instance.SePlay( AudioManager.SE_INDEX.SE_BALL_BOUND );

                // バウンド回数
                boundCnt++;

                // ボールのバウンド回数が２回以上になった時
                if ( 1 < boundCnt ) {
                    // boundCnt restarts at zero in Init and SetRacketHit, so the second counted
                    // desk contact after either of them settles the point.
                    isPointConfirmed = true;
                }
            }
        }
    }

    void OnTriggerEnter(Collider _col)
    {
        if (_col.transform.name.Contains("PointChecker"))
        {
            if (isPointConfirmed)
                return;
            isPointConfirmed = true;
        }
    }
    //--------------------------------------------------------
    //	@brief	ボールを打ったラケットをセットする
    //	@param	int	_racket_no	ラケットの番号
    //	@retval	None
    //--------------------------------------------------------
    public void SetRacketHit( int _racket_no, bool _is_serve = false ) {
        if ( ! hitEnable) return;
        // A non-serve hit settles the point when the same racket touches twice, or when no desk
        // bounce was counted since the last reset (boundCnt 0). Example: with lastTouchRacktNo 1
        // and boundCnt 1, a hit by racket 0 gives no point, but a hit by racket 1 does.
        if ( ! _is_serve ) {
            // ダブルラケットの時
            if ( lastTouchRacktNo == _racket_no || boundCnt <= 0 ) {
                lastTouchRacktNo = _racket_no; // ダブルラケットの時の処理
                isPointConfirmed = true;
            }
        }
        hitEnable = false;
        lastTouchRacktNo = _racket_no; // ダブルラケットの時
        boundCnt = 0;
        isServeBound = false;
        smashEffect.SetActive( false );

    }

    public void SetSmashEffect( bool _flg ) {
        smashEffect.SetActive( _flg );
    }

    public void SetTrailEffect( bool _flg ) {
        trailEffect.SetActive( _flg );
    }

    public void SetTrailColor(GameDataParams.BallTrailColorType _color_type_front, GameDataParams.BallTrailColorType _color_type_back ) {
    }

    /// <summary>
    /// Shows only the trail at _racket_no, at width 0.15 tapering to 0.05, and zeroes the other,
    /// which is found as 1 - _racket_no. So _racket_no must be 0 or 1, and Awake must have found at
    /// least two trails.
    /// </summary>
    public void ChangeTrailColor( int _racket_no ) {
        arrayTrail[ _racket_no ].startWidth = 0.15f;
        arrayTrail[ _racket_no ].endWidth = 0.05f;
        arrayTrail[ 1 - _racket_no ].startWidth = 0f;
        arrayTrail[ 1 - _racket_no ].endWidth = 0f;
    }

    public void SetColor( ColorType _color_type = ColorType.Normal ) {
        // カラータイプで色を分ける
        switch(_color_type)
        {
            case ColorType.Normal:
                baseBallColor = Color.white;
                break;
            case ColorType.Boss:
                baseBallColor = new Color( 1f, 0.47f, 0f, 1f );
                break;
        }

        // The material is fetched lazily so SetColor and SetAlpha work before Mat is set.
        // Renderer.material gives this renderer its own instance, so other objects sharing the
        // material are not recoloured.
        if ( null == this.mat ) {
            this.mat = this.GetComponent< MeshRenderer >().material;
        }

        // ボール色の適応
        this.mat.SetColor( "_Color", baseBallColor );
    }

    public void SetAlpha( bool _is_enable ) {
        if ( null == this.mat ) {
            this.mat = this.GetComponent< MeshRenderer >().material;
        }
        // Keeps the stored ball and outline RGB and changes only alpha: 1 when enabled, 0.5
        // otherwise.
        if( _is_enable ){
            mat.SetColor( "_Color", new Color( baseBallColor.r, baseBallColor.g, baseBallColor.b, 1f ) );
            mat.SetColor( "_OutlineColor", new Color( baseOutLineColor.r, baseOutLineColor.g, baseOutLineColor.b, 1f ) );
        } else {
            mat.SetColor( "_Color", new Color( baseBallColor.r, baseBallColor.g, baseBallColor.b, 0.5f ) );
            mat.SetColor( "_OutlineColor", new Color( baseOutLineColor.r, baseOutLineColor.g, baseOutLineColor.b, 0.5f ) );
        }
    }

    /// <summary>
    /// Sets each trail's time; the trails are the trail effect's, gathered in Awake.
    /// </summary>
    public void Standby( bool _is_toss_serve = false ) {
        for ( int i = 0; i < arrayTrail.Length; i++ ) {
            arrayTrail[ i ].time = 0.75f;
        }
        Rigid.useGravity = true;
        // Read by OnCollisionEnter, where a toss serve's first desk contact settles the point.
        isToss = _is_toss_serve;
    }

    /// <summary>
    /// Returns the ball to POS_DEFAULT at rest and clears the rally flags and the smash effect;
    /// hitEnable and lastTouchRacktNo are left unchanged.
    /// </summary>
    public void Init() {
        this.Rigid.useGravity = true;
        this.Rigid.velocity = Vector3.zero;
        this.Rigid.angularVelocity = Vector3.zero;
        this.transform.localPosition = POS_DEFAULT;
        boundCnt = 0;
        isCheckServe = true;
        isPointConfirmed = false;
        isToss = false;
        isNet = false;
        isServeBound = false;
        boundPosRacket = -1;
        IsSmash = false;

        this.smashEffect.SetActive( false );
    }

    void CreateCrashEffect() {
    }

    void Update() {
        // プレイヤー側からどれくらい離れているか
        float nowDepth = 7.35f / this.transform.localPosition.y;// ボールの位置に合わせて遠近感出しながらだんだん大きくしていく
        // 影を表示するかどうかチェック
        shadowOffset = Vector2.zero;

        // The offset is rebuilt each frame and set only past |z| 3.435. Example at z 3.495:
        // limitValue is -0.06, 0.06 / 0.12 = 0.5 and the sign of -z is -1, so y = -0.5. It reaches
        // -1 at |z| 3.555 and stays clamped beyond.
        if ( SHADOW_AREA.z - SHADOW_RAD < Mathf.Abs( this.transform.localPosition.z ) ) {
            // どれくらい影が表示されるかチェック
            float limitValue = SHADOW_LIMIT_AREA.z - Mathf.Abs( this.transform.localPosition.z );
            float absRad = Mathf.Clamp( Mathf.Abs( limitValue ) / SHADOW_RAD, 0f, 1f ) * Mathf.Sign( -this.transform.localPosition.z );
            // Ｙ座標にオフセットを入れる
            shadowOffset.y = absRad;
        }

        // The same rule applies on x past 2.43. OnCollisionEnter copies the resulting offset onto
        // the bound marker's texture.
        if ( SHADOW_AREA.x - SHADOW_RAD < Mathf.Abs( this.transform.localPosition.x ) ) {
            // どれくらい影が表示されるかチェック
            float limitValue = SHADOW_LIMIT_AREA.x - Mathf.Abs( this.transform.localPosition.x );
            float absRad = Mathf.Clamp( Mathf.Abs( limitValue ) / SHADOW_RAD, 0f, 1f ) * Mathf.Sign( -this.transform.localPosition.x );
            // Ｘ座標にオフセットを入れる
            shadowOffset.x = absRad;
        }

        // Example: y 8.2 gives nowDepth ≈ 0.896, (1 - 0.896) × 30 ≈ 3.1 and a scale of about 13.1.
        // Any positive y up to 7.35 gives 10, and from y ≈ 8.82 (nowDepth 5/6) the clamp caps the
        // scale at 15.
        float scale = 10f + Mathf.Clamp(( 1f - nowDepth) * 30f, 0f , 5);// 遠近感出しながら大きくしていく
        this.transform.SetLocalScale( scale, scale, scale );
        float x = 0f;
        float z = 0f;

        // Keeps the shadow on the desk. For x ≤ 2.37 the offset is 0; at x 2.87 it is -0.5,
        // holding the shadow at 2.37; beyond 3.37 it stays -1, so the shadow trails the ball by
        // one unit. The z axis and the negative sides mirror this.
        if ( 0.0f < this.transform.localPosition.x ) {
            x = Mathf.Clamp( SHADOW_DESK_WIDTH - this.transform.localPosition.x, -1f, 0f );
        } else {
            x = Mathf.Clamp( -SHADOW_DESK_WIDTH - this.transform.localPosition.x, 0f, 1f );
        }

        if ( 0.0f < this.transform.localPosition.z ) {
            z = Mathf.Clamp( SHADOW_DESK_HEIGHT - this.transform.localPosition.z, -1f, 0f );
        } else {
            z = Mathf.Clamp( -SHADOW_DESK_HEIGHT - this.transform.localPosition.z, 0f, 1f );
        }
        rendererShadow.transform.SetLocalPositionX( this.transform.localPosition.x + x );
        rendererShadow.transform.SetLocalPositionZ( this.transform.localPosition.z + z );

        // Outside the desk rectangle the floor shadow follows the ball; inside it, the shadow is
        // parked at the local origin.
        if ( SHADOW_DESK_WIDTH < this.transform.localPosition.x ||
            -SHADOW_DESK_WIDTH > this.transform.localPosition.x ||
            SHADOW_DESK_HEIGHT < this.transform.localPosition.z ||
            -SHADOW_DESK_HEIGHT > this.transform.localPosition.z
        ) {
            rendererFloorShadow.transform.SetLocalPositionX( this.transform.localPosition.x );
            rendererFloorShadow.transform.SetLocalPositionZ( this.transform.localPosition.z );
        } else {
            rendererFloorShadow.transform.SetLocalPositionX( 0.0f );
            rendererFloorShadow.transform.SetLocalPositionZ( 0.0f );
        }

        // The same edge distances times 5 drive the shadow texture offset, which saturates 0.2
        // units past the edge. Example: x 2.47 gives (2.37 - 2.47) × 5 = -0.5.
        if ( 0.0f < this.transform.localPosition.x ) {
            x = Mathf.Clamp( (SHADOW_DESK_WIDTH - this.transform.localPosition.x) * 5.0f, -1f, 0f );
        } else {
            x = Mathf.Clamp( (-SHADOW_DESK_WIDTH - this.transform.localPosition.x) * 5.0f, 0f, 1f );
        }

        if ( 0.0f < this.transform.localPosition.z ) {
            z = Mathf.Clamp( (SHADOW_DESK_HEIGHT - this.transform.localPosition.z) * 5.0f, -1f, 0f );
        } else {
            z = Mathf.Clamp( (-SHADOW_DESK_HEIGHT - this.transform.localPosition.z) * 5.0f, 0f, 1f );
        }
        rendererShadow.material.SetTextureOffset("_MainTex", new Vector2( x, z ) );

        if(transform.localPosition.y >= 7.7f)
        {
            IsSmash = true;
        }
    }

    /// <summary>
    /// Gathers every TrailRenderer under trailEffect, inactive ones included; Standby and
    /// ChangeTrailColor index this array.
    /// </summary>
    void Awake() {
        shadowOffset = Vector2.zero;
        boundPointMeshRenderer = boundPoint.GetComponent< MeshRenderer >();
        arrayTrail = trailEffect.GetComponentsInChildren< TrailRenderer >( true );

        baseBallColor = Color.white;
        baseOutLineColor = Color.black;

        Init();
    }
}
