/*
 * Hooks an InfiniteScroll up so each recycled row object gets its Item refreshed with the index
 * the scroll reports, and sets the parent ScrollRect to Unrestricted so scrolling has no end.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerInfinite : UIBehaviour, IInfiniteScrollSetup
{
    public void OnPostSetupItems()
    {
        GetComponent<InfiniteScroll>().onUpdateItem.AddListener(OnUpdateItem);

        GetComponentInParent<UnityEngine.UI.ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Unrestricted;
    }

    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        // The Item is looked up on every update, so the row needs one in its children or the next
        // line throws a NullReferenceException.
        Item item = obj.GetComponentInChildren<Item>();

        item.UpdateItem(itemCount);
    }
}
