/*
 * Loops this renderer's own material instance through half-strength red, green and yellow, 0.3
 * seconds each, forever with linear easing.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{
    Material mat;

    void Start()
    {
        mat = GetComponent<Renderer>().material;

        Sequence seq = DOTween.Sequence();

        seq.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        seq.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        seq.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));

        seq.SetLoops(-1).SetEase(Ease.Linear);
    }
}
