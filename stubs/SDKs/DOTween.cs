// Stand-in for DOTween's animation components: nothing moves; each call sets whether the tween plays.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool isPlaying;

        public void DORestart()
        {
            DORestart(false);
        }

        public void DORestart(bool fromHere)
        {
            isPlaying = true;
        }

        public void DOPlay()
        {
            isPlaying = true;
        }

        public void DOPause()
        {
            isPlaying = false;
        }
    }

    public class DOTweenPath : MonoBehaviour
    {
        public bool isPlaying;

        public void DORestart()
        {
            isPlaying = true;
        }
    }
}
