/*
 * Drags an inventory item from its slot into the world. A click on the slot arms the drag, and
 * leaving the slot with the button held spawns the item's prefab on the terrain under the cursor.
 * While the button is held the prefab follows the cursor. On release, dropping it on an
 * Item-tagged object that accepts the item hands the item over, and the prefab then stays at its
 * last terrain or item point if placable, or is destroyed.
 */
using UnityEngine;

public class UiDraggableItem : MonoBehaviour
{
    public GameObject prefab;
    bool isMouse = false;
    bool dragStarted = false;

    GameObject currPrefab;
    public Item currItem;

    Vector3 lastPoint = Vector3.zero;
    public bool placable;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isMouse)
        {
            if (Input.GetMouseButton(0) && dragStarted)
            {
                DragPrefab();
            }
            // Release always ends the press, even when no prefab was spawned.
            if (Input.GetMouseButtonUp(0) && isMouse)
            {
                ProcessEndOfDrag();
                isMouse = false;
            }
        }

    }

    void InstantiatePrefab()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out RaycastHit hit, 1000f))
        {
            if (hit.transform.gameObject.tag == "Terrain")
            {
                // Spawns only over a Terrain-tagged hit within 1000 units; otherwise currPrefab
                // stays null and dragging and release do nothing with it.
                currPrefab = Instantiate(prefab, hit.point, Quaternion.identity);
                var collider = currPrefab.GetComponent<SphereCollider>();
                if (collider != null)
                {
                    // The collider is off during the drag so the mouse rays pass through the held
                    // object; only the sphere collider is touched when there is one.
                    collider.enabled = false;
                }
                else
                {
                    var otherCollider = currPrefab.GetComponent<BoxCollider>();
                    if (otherCollider != null)
                    {
                        otherCollider.enabled = false;
                    }
                }
            }
        }
    }

    void DragPrefab()
    {
        if (this.currPrefab != null)
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out RaycastHit hit, 1000f))
            {
                if (hit.transform.gameObject.tag == "Terrain")
                {
                    lastPoint = hit.point;
                    // Held 0.7 units above the hit, while lastPoint keeps the hit itself for the
                    // final placement.
                    currPrefab.transform.position = hit.point + new Vector3(0, 0.7f, 0);
                }
                else if (hit.transform.gameObject.tag == "Item")
                {
                    lastPoint = hit.point;
                    currPrefab.transform.position = hit.point + new Vector3(0, 0.7f, 0);
                }
            }
        }
    }

    void ProcessEndOfDrag()
    {
        if (currPrefab != null)
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out RaycastHit hit, 1000f))
            {
                if (hit.transform.gameObject.tag == "Item")
                {
                    var interactableItem = hit.transform.gameObject.GetComponent<InteractableItem>();
                    if (interactableItem != null)
                    {
                        Debug.Log("i not null");
                        // TakeItem runs only when CanAcceptItem agrees; the prefab is handled
                        // below either way.
                        if (interactableItem.CanAcceptItem(this.currItem))
                        {
                            interactableItem.TakeItem(currItem);
                        }
                    }
                }
            }

            if (placable)
            {
                currPrefab.transform.position = lastPoint;
                var collider = currPrefab.GetComponent<SphereCollider>();
                if (collider != null)
                {
                    collider.enabled = true;
                }
                else
                {
                    var otherCollider = currPrefab.GetComponent<BoxCollider>();
                    if (otherCollider != null)
                    {
                        otherCollider.enabled = true;
                    }
                }
            }
            else
            {
                Destroy(currPrefab);
            }
            // Reset so the next press starts a fresh drag.
            lastPoint = Vector3.zero;
            currPrefab = null;
            dragStarted = false;
        }
    }

    public void OnMouseDown()
    {
        isMouse = true;
    }

    public void OnMouseExit()
    {
        // Leaving the slot while still holding the button from its press is what starts a drag.
        if (isMouse && Input.GetMouseButton(0))
        {
            dragStarted = true;
            InstantiatePrefab();
        }
    }
}
