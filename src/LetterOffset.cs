/*
 * Animates child letters vertically as a wave. Each letter's offset is the sum of two looping
 * animation curves, each shifted in phase per letter index and scaled by PosPerUnit. Start records
 * the children and their rest positions, and Update adds the offset to those rest positions, so
 * offsets never accumulate.
 */
using UnityEngine;

public class LetterOffset : MonoBehaviour
{
    [System.Serializable]
    public class CurveInfo
    {
        public AnimationCurve Curve;
        public float OffsetPerLetter;
        public float PosPerUnit;
        public float Duration;
    }

    [SerializeField] CurveInfo c1;
    [SerializeField] CurveInfo c2;

    Transform[] letters;
    Vector3[] localPositions;
    float startTime;

    private void Start()
    {
        letters = new Transform[transform.childCount];
        for(int i = 0; i < transform.childCount; i++)
        {
            letters[i] = transform.GetChild(i);
        }
        
        localPositions = new Vector3[letters.Length];
        for (int i = 0; i < letters.Length; i++)
        {
            localPositions[i] = letters[i].localPosition;
        }

        startTime = Time.time;
    }

    private void Update()
    {
        for(int i = 0; i < letters.Length; i++)
        {
            float pos = Evaluate(c1.Curve, i * c1.OffsetPerLetter, c1.Duration) * c1.PosPerUnit;
            pos += Evaluate(c2.Curve, i * c2.OffsetPerLetter, c2.Duration) * c2.PosPerUnit;
            letters[i].localPosition = localPositions[i] + new Vector3(0, pos, 0);
        }
    }

    private float Evaluate(AnimationCurve c, float offset, float duration)
    {
        // The phase is elapsed time divided by duration plus the offset, wrapped with % 1.
        // Example: duration 2, offset 0.25 and 1.5 s elapsed give 0.75 + 0.25 = 1.0, which wraps
        // to 0.
        return c.Evaluate(((Time.time - startTime) / duration + offset) % 1);
    }
}
