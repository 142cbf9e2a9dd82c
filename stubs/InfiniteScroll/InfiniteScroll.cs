// Stand-in for the uGUI "InfiniteScroll" component (global namespace): when it starts it builds
// its rows from the item prototype as children, lets the IInfiniteScrollSetup components of its
// object set themselves up, then reports each row it shows through onUpdateItem (index, row).
// It does not scroll: the rows stay where they were laid out.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem( int itemCount, GameObject obj );
}

public class InfiniteScroll : UIBehaviour
{
	public enum Direction { Vertical, Horizontal }

	[Serializable]
	public class OnItemChangedEvent : UnityEvent<int, GameObject> { }

	// The row to copy; it is hidden once the rows are built.
	public RectTransform itemPrototype;
	[Range( 0, 30 )]
	public int instantateItemCount = 9;
	public Direction direction = Direction.Vertical;
	public OnItemChangedEvent onUpdateItem = new OnItemChangedEvent();

	// The rows, first shown first.
	[NonSerialized]
	public LinkedList<RectTransform> m_itemList = new LinkedList<RectTransform>();

	// The size of one row along the scroll axis.
	public float ItemScale
	{
		get
		{
			if( itemPrototype == null ) return 0f;
			return direction == Direction.Vertical ? itemPrototype.sizeDelta.y : itemPrototype.sizeDelta.x;
		}
	}

	private void Start()
	{
		if( itemPrototype != null )
		{
			for( int i = 0; i < instantateItemCount; ++i )
			{
				RectTransform item = Instantiate( itemPrototype, transform );
				item.name = itemPrototype.name + i;
				item.gameObject.SetActive( true );
				item.localPosition = direction == Direction.Vertical ? new Vector3( 0f, -ItemScale * i, 0f ) : new Vector3( ItemScale * i, 0f, 0f );
				m_itemList.AddLast( item );
			}
			itemPrototype.gameObject.SetActive( false );
		}

		foreach( IInfiniteScrollSetup setup in GetComponents<IInfiniteScrollSetup>() )
		{
			setup.OnPostSetupItems();
		}

		int no = 0;
		foreach( RectTransform item in m_itemList )
		{
			onUpdateItem.Invoke( no++, item.gameObject );
		}
	}
}
