/*
 * On Awake, activates the child whose index equals the saved gun index; the other children keep
 * whatever state they already had.
 */
using UnityEngine;
using UnityEngine.UI;

public class gunPro : MonoBehaviour
{

    void Awake()
    {
        int i = playerPrefz.getGun();
        for (int j = 0; j < gameObject.transform.childCount; j++)
        {
            if (j == i)
            {
                gameObject.transform.GetChild(j).gameObject.SetActive(true);
            }
        }
    }
}
