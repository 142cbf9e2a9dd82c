using UnityEngine;

public class SingletonCustom<T> : MonoBehaviourExtension where T : MonoBehaviourExtension {

	private static T instance;

	public static T Instance {
		get {
			if ( instance == null ) {
				// Found once and cached; FindObjectOfType skips inactive objects, so this stays
				// null until one is active.
				instance = (T)FindObjectOfType(typeof(T));
			}

			return instance;
		}
	}

  /// <summary>
  /// インスタンスチェック
  /// </summary>
  protected bool CheckInstance() {
    if( this == Instance ){
      return true;
    } else {
      Destroy( gameObject );
      return false;
    }
  }

	/// <summary>
	/// activeになった時に呼ばれます
	/// </summary>
	public void OnEnable() {
    // シングルトンチェック
    CheckInstance();

    // シーン戻り
    Resume();
	}

  /// <summary>
  /// activeでなくなった時に呼ばれる
  /// </summary>
  public void OnDisable() {
  }

	/// <summary>
	/// 破棄
	/// </summary>
	public void OnDestroy() {
		// Any destroyed copy clears the cache, even a duplicate, so the next Instance access
		// searches again.
		instance = null;
	}

  /// <summary>
  /// シーンが戻ってきた時
  /// </summary>
  public virtual void Resume() {
  }

}
