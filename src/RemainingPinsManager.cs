using UnityEngine;

/// <summary>
/// Colours the pin sprites: a standing pin is full white and a knocked-down pin is at half
/// brightness.
/// </summary>
public class RemainingPinsManager : MonoBehaviour
{
	/// <summary> ピン表示 </summary>
	[SerializeField, Header( "ピン表示" )]
	private	tk2dSprite[]	pins ;
	
	private Color			colorTemp ;
	
	/// <summary> ピンのデータを取得して、表示する </summary>
	public void	SetPinData(bool[] _isPinStandList)
	{
		// Loops over the sprite count, so the input array can be longer than the sprite list but
		// never shorter.
		for( int i = 0; i < pins.Length; i++ )
		{
			if( _isPinStandList[ i ] == true )
			{	//立ってたら
				colorTemp = Color.white ;
			}
			else
			{	//倒れてたら
				// Multiplying by 0.5 also halves the alpha, which is why it is reset to 1 on the
				// next line.
				colorTemp = Color.white * 0.5f ;
			}
			//アルファを１に戻しておく
			colorTemp.a = 1.0f ;
			
			//色を反映
			pins[ i ].color = colorTemp ;
		}
	}
	
	/// <summary> ピン表示を初期化する </summary>
	public void	SetInitPinData()
	{
		//残りピン表示
		for( int i = 0; i < pins.Length; i++ )
		{
			colorTemp = Color.white ;
			//アルファを１に戻しておく
			colorTemp.a = 1.0f ;
			//色を反映
			pins[ i ].color = colorTemp ;
		}
	}
}
