// Stand-in for uGUI (UnityEngine.UI, UnityEngine.EventSystems) and UnityEngine.Events: the
// components hold what is set; a button's onClick keeps the listeners added to it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>( T0 arg0, T1 arg1 );

	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<Delegate> m_Listeners = new List<Delegate>();
		public void RemoveAllListeners() { m_Listeners.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		/// <summary>
		/// This stub's UnityEvent has no Invoke, unlike Unity's, so a button's listeners are only
		/// stored here and nothing calls them.
		/// </summary>
		public void AddListener( UnityAction call ) { m_Listeners.Add( call ); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener( UnityAction<T0, T1> call ) { m_Listeners.Add( call ); }
		public void Invoke( T0 arg0, T1 arg1 )
		{
			foreach( Delegate d in m_Listeners.ToArray() ) ( (UnityAction<T0, T1>)d )( arg0, arg1 );
		}
	}
}

namespace UnityEngine.EventSystems
{
	[RequireComponent( typeof( RectTransform ) )]
	public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	[RequireComponent( typeof( RectTransform ) )]
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		// Width of the text as laid out: one font-size unit a character, no font here.
		public float preferredWidth { get { return text == null ? 0f : text.Length * fontSize; } }
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class InputField : EventSystems.UIBehaviour
	{
		public string text = "";
	}

	public class Button : EventSystems.UIBehaviour
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : EventSystems.UIBehaviour
	{
		/// <summary>
		/// Unity's ScrollRect.MovementType also has Clamped; this stub has only these two values.
		/// </summary>
		public enum MovementType { Unrestricted, Elastic }
		public MovementType movementType = MovementType.Elastic;
	}

	public class Mask : EventSystems.UIBehaviour { }
}
