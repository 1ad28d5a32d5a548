// Stand-in for the minimap asset (not in this repo): map canvas and markers that hold what they are given, called members only.
using UnityEngine;
using UnityEngine.UI;

public class MapCanvasController : MonoBehaviour
{
    public static MapCanvasController instance;
    public Transform playerTransform;

    void Awake() { instance = this; }

    public void ChangeTarget(Transform target) { playerTransform = target; }
}

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
    public Image MarkerImage;

    // The asset makes its own icon, which callers then restyle; one is made here unless given.
    void Awake()
    {
        if (!MarkerImage) MarkerImage = new GameObject(name + " marker").AddComponent<Image>();
    }

    public void changeImage(Sprite sprite) { MarkerImage.sprite = sprite; }
}
