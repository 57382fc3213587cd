using Assets.FenvilorLib.Unity3D.MoreGames;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Pages
{
    /// <summary>
    /// A page that plays tasks one at a time; its previous and next buttons change the task.
    /// </summary>
    public class GamePageBase : PageBase
    {
        public GameObject PrevButton;
        public GameObject NextButton;

        protected override void Awake()
        {
            PrevButton.AddComponent<UIButtonSimple>().Click += (sender, args) => PrevTask();
            NextButton.AddComponent<UIButtonSimple>().Click += (sender, args) => NextTask();
            base.Awake();
        }

        public virtual void NextTask()
        {
        }

        public virtual void PrevTask()
        {
        }
    }
}
