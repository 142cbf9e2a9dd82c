/*
 * Holds working data for an AI that tracks characters on two sides. Per side it keeps a 25 by 41
 * grid of counts, a list of character number and value pairs, rows of 11 floats in three 2 by 11
 * tables, a position and a restricted-area record. Init runs a single UpdateMethod pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class MetaArtificialIntelligence{
    /// <summary>
    /// Number of grid cells along x and y in each side's distribution.
    /// </summary>
    static readonly int DISTRIBUTION_SPLIT_NUM_X = 25;
    static readonly int DISTRIBUTION_SPLIT_NUM_Y = 41;

    /// <summary>
    /// プレイヤー分布切り分け範囲
    /// </summary>
    public Vector2 charaDistributionSplitPer;

    /// <summary>
    /// プレイヤー分布切り分けサイズ
    /// </summary>
    public Vector2 charaDistributionSplitSize;

    /// <summary>
    /// プレイヤー分布
    /// </summary>
    CharaDistribution[] charaDistribution = new CharaDistribution[]{new CharaDistribution( DISTRIBUTION_SPLIT_NUM_X, DISTRIBUTION_SPLIT_NUM_Y),
                                                                    new CharaDistribution( DISTRIBUTION_SPLIT_NUM_X, DISTRIBUTION_SPLIT_NUM_Y)
                                                                        };

    /// <summary>
    /// アップデートする間隔
    /// </summary>
    float updataInterval;

    /// <summary>
    /// アップデートする時間
    /// </summary>
    float UPDATA_INTERVAl = 0.1f;

    /// <summary>
    /// ボールとのキャラの距離が近い順に並べたリスト
    /// </summary>
    List<CharacterData>[] distanceFromBallOrder = new List<CharacterData>[] { new List<CharacterData>(),
                                                                              new List<CharacterData>() };

    /// <summary>
    /// 各キャラのボールとの距離リスト
    /// </summary>
    float[,] distanceFromBall = new float[2,11];

    /// <summary>
    /// 各キャラのボールへの経路の自陣ゴールまでの距離
    /// </summary>
    float[,] distanceFromMyGoal = new float[2, 11];

    /// <summary>
    /// 各キャラのボールへの敵陣ゴールまでの距離
    /// </summary>
    float[,] distanceFromOpponentGoal = new float[2,11];

    Vector3[] ballPosPer = new Vector3[2];
    float[] distanceFromGoalToBall = new float[2];

    /// <summary>
    /// One restricted-area record per side. Default entries have type NONE, the enum's first value.
    /// </summary>
    InRestrictedArea[] restrictedArea = new InRestrictedArea[2];

    // プレイヤーが存在する制限区域の種類
    public enum RestrictedAreaType
    {
        NONE,
        GOAL_KICK,
        CORNER_KICK,
        KEEPER_KEEP,
        ALLY_KEEP
    }

    /// <summary>
    /// Pairs a character number with a numeric value.
    /// </summary>
    public struct CharacterData {
        public int no;
        public float value;

        public CharacterData(int _no, float _value)
        {
            no = _no;
            value = _value;
        }
    }

    public struct CharaDistribution
    {
        public int[/*x*/,/*y*/] charaDistribution;

        /// <summary>
        /// Allocates an int grid with every cell at zero. A default-constructed struct leaves the
        /// array null instead.
        /// </summary>
        public CharaDistribution(int _xSplit, int _ySplit)
        {
            charaDistribution = new int[_xSplit, _ySplit];
        }
    };

    /// <summary>
    /// 制限エリアのデータ
    /// </summary>
    public struct InRestrictedArea
    {
        public RestrictedAreaType type;
        public Vector3 pos;
        public float size;

        public InRestrictedArea(RestrictedAreaType _type, Vector3 _pos, float _size)
        {
            type = _type;
            pos = _pos;
            size = _size;
        }
    }

    public void Init()
    {
        UpdateMethod();
    }
    public void UpdateMethod()
    {
    }
}
