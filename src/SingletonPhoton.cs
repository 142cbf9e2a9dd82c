using Photon;
using UnityEngine;

public class SingletonPhoton<T> : PunBehaviour where T : PunBehaviour {
  private static T instance;

  public static T Instance {
    get {
      if ( instance == null ) {
        // Looked up lazily and cached; inactive objects are not found, so this is null until one
        // is active.
        instance = (T)FindObjectOfType( typeof( T ) );
      }

      return instance;
    }
  }

  /// <summary>
  /// インスタンスチェック
  /// </summary>
  protected bool CheckInstance() {
    if ( this == Instance ) {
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
    // Destroying any copy, including a duplicate, clears the cache and forces a new search on next
    // access.
    instance = null;
  }

  /// <summary>
  /// シーンが戻ってきた時
  /// </summary>
  public virtual void Resume() {
  }
}
