/*
 * Limits an InfiniteScroll to max rows. The content RectTransform is sized to exactly max items,
 * and the ScrollRect bounces at both ends. Rows whose index falls outside 0 to max−1 are hidden
 * rather than filled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerLimited : UIBehaviour, IInfiniteScrollSetup
{
    [SerializeField, Range(1, 999)]
    int max = 30;

    public void OnPostSetupItems()
    {
        InfiniteScroll scroll = GetComponent<InfiniteScroll>();
        scroll.onUpdateItem.AddListener(OnUpdateItem);
        GetComponentInParent<UnityEngine.UI.ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Elastic;

		// RectTransformの大きさをスクロールに合わせる
		RectTransform rectTransform = GetComponent<RectTransform>();
        Vector2 sizeDelta = rectTransform.sizeDelta;
        // Height is item size times count; for example, ItemScale 100 and max 30 give 3000 units
        // of content.
        sizeDelta.y = scroll.ItemScale * max;
        rectTransform.sizeDelta = sizeDelta;
    }

    public void OnUpdateItem(int itemCount, GameObject obj)
    {
        // Recycled rows scrolled past either end get negative or too-large indices. They are
        // deactivated here and reactivated once their index comes back into range.
        if (itemCount < 0 || itemCount >= max)
        {
            obj.SetActive(false);
        }
        else
        {
            obj.SetActive(true);
            Item item = obj.GetComponentInChildren<Item>();
            item.UpdateItem(itemCount);
        }
    }
}
