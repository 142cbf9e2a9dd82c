/*
 * Sets the parent ScrollRect of an InfiniteScroll to Unrestricted once items are set up; unlike
 * the other controllers, it does not register OnUpdateItem itself.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerLoop : UIBehaviour, IInfiniteScrollSetup
{
    private bool isSetuped;

    public void OnPostSetupItems()
    {
        GetComponentInParent<UnityEngine.UI.ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Unrestricted;

        isSetuped = true;
    }

    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        // The index is forwarded to the row's Item only while isSetuped is still false, that is,
        // before OnPostSetupItems has run; after that the method returns at once.
        if (isSetuped)
        {
            return;
        }
        Item item = obj.GetComponentInChildren<Item>();

        item.UpdateItem(itemCount);
    }
}
