// Stand-in for the platformer engine's coin pickup (MoreMountains.CorgiEngine).
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Coin : MonoBehaviour
    {
        public int CoinValue = 1;
        public bool isFollowPlayer;
        public float FollowSpeed = 10;
        GameObject target;

        public void FollowPlayer(GameObject target)
        {
            this.target = target;
            isFollowPlayer = true;
        }

        // Flies to the target; on arrival pays the collector on the target or its parents.
        void Update()
        {
            if (!isFollowPlayer)
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, FollowSpeed * Time.deltaTime);
            if ((target.transform.position - transform.position).magnitude > 0.1f)
            {
                return;
            }
            ICoinCollector collector = null;
            for (Transform t = target.transform; t != null && collector == null; t = t.parent)
            {
                collector = t.GetComponent<ICoinCollector>();
            }
            if (collector != null)
            {
                collector.GiveCoin(CoinValue, gameObject);
            }
            isFollowPlayer = false;
            gameObject.SetActive(false);
        }
    }
}
