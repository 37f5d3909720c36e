using UnityEngine;

// 手势: one hand at a time, held by the unit's hand anchor
public class UnitHand : MonoBehaviour
{
    public GameObject[] hands;

    public void HideAll()
    {
        for (int i = 0; i < hands.Length; i++)
        {
            hands[i].SetActive(false);
        }
    }

    public void ShowHand(Transform parent, int handType)
    {
        HideAll();
        hands[handType].transform.SetParent(parent);
        hands[handType].transform.localPosition = Vector3.zero;
        hands[handType].SetActive(true);
    }
}
