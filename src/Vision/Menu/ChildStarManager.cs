/*
 * Draws a row of star icons under this object. SetChildNumber destroys the existing children, then
 * instantiates maxChild prefabs: filled ones for the first number of them and empty ones for the
 * rest.
 */
using UnityEngine;

namespace Vision.Menu
{
    public class ChildStarManager : MonoBehaviour
    {
        public GameObject emptyChild, filledChild;
        public int maxChild = 5, currentCount;

        private void Start()
        {
            // Start uses the star count stored on the parent card. OnEnable re-reads the count
            // from the card's enemy once one is assigned.
            currentCount = GetComponentInParent<EnemyStats>().currentStars;
            SetChildNumber(currentCount);
        }

        public void SetChildNumber(int number)
        {
            // GetComponentsInChildren includes this transform, hence the skip. Destroy is deferred
            // to the end of the frame.
            foreach (Transform t in GetComponentsInChildren<Transform>())
            {
                if (t == transform) continue;
                Destroy(t.gameObject);
            }

            for (int i = 0; i < maxChild; i++)
            {
                // With number 3 and maxChild 5, indices 0–2 get filled stars and 3–4 get empty
                // ones. Any number of 5 or more fills every slot.
                GameObject prefab = i < number ? filledChild : emptyChild;
                GameObject obj = Instantiate(prefab, transform);
                obj.name = i.ToString();
            }
        }

        private void OnEnable()
        {
            EnemyStats stats = GetComponentInParent<EnemyStats>();
            if (stats != null && stats._enemy != null)
            {
                currentCount = stats._enemy.GetStars();
                SetChildNumber(currentCount);
            }
        }
    }
}
