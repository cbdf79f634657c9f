/*
 * Keeps a short strip of recent results under this transform, one prefab instance per result
 * showing the rashi sprite and the birthday text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RBResults : MonoBehaviour
{
    [SerializeField] private GameObject prefabResult;
    private const int maxEntries = 5;
    
    public void AddResult(Sprite rashiResult, string birthdayResult)
    {
        // Once childCount exceeds 5, for example 6, the child at index 1 is removed before the new
        // one is added; index 0 is never removed. Deactivating it hides it at once, since Destroy
        // only takes effect later in the frame.
        if (maxEntries < transform.childCount)
        {
            GameObject oldestObj = transform.GetChild(1).gameObject;
            oldestObj.SetActive(false);
            Destroy(oldestObj);
        }

        GameObject resultPrefab = Instantiate(prefabResult, transform);
        resultPrefab.SetActive(true);
        resultPrefab.GetComponentInChildren<Image>().sprite = rashiResult;
        resultPrefab.GetComponentInChildren<TextMeshProUGUI>().text = birthdayResult;

    }
}
