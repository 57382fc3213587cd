/*
 * A Unity component that lays out and runs one connect-the-dots puzzle from a TaskModel.
 * InitWithTaskModel must come before DrawTask, which loads the background and picture textures and
 * spawns one Dot per model point, with captions from the caption strategy.
 * PointerManipulationHandler feeds touches into DotTargetClick, which recolours dots, draws lines
 * and raises DotClickedEvent. Touching the last dot closes the loop, and 750 ms later the picture
 * fades in while the dots fade out. After that fade, PuzzleDone is set and
 * PuzzleFinishedCompletelyEvent is raised. Clear and UnloadTask tear down the dots and release the
 * textures.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Input;
using Assets.FenvilorLib.Unity3D.Timer;
using Assets.Scripts.DotsClasses;
using Assets.Scripts.Models;
using UnityEngine;
using GlobalApplication = Assets.Scripts.Global.Application;
using ResourcesHelpers = Assets.FenvilorLib.Unity3D.ResourcesHelpers;

namespace Assets.Pages
{
    public class GameTaskDrawer : MonoBehaviour
    {
        private const int CorrectSoundsCount = 28;

        public UITexture BackTexture;
        public UITexture PictureTexture;
        public GameObject DotPrefab;

        private TaskModel _taskModel;
        /// <summary>
        /// The dot that must be touched next. It is set each time a target is hit and cleared when
        /// the loop closes.
        /// </summary>
        private Dot _targetDot;
        /// <summary>
        /// The last dot reached. While it is set, the rubber-band line follows the pointer from it.
        /// </summary>
        private Dot _sourceDot;
        /// <summary>
        /// List order is the connecting order: index 0 is the start and the last entry closes back
        /// to index 0.
        /// </summary>
        private readonly List<Dot> _pointsList = new List<Dot>();

        public event Action DotClickedEvent;
        public event Action PuzzleFinishedCompletelyEvent;

        protected virtual void OnDotClickedEvent()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            var handler = DotClickedEvent;
            if (handler != null) handler();
        }

        protected virtual void OnPuzzleFinishedCompletelyEvent()
        {
            var handler = PuzzleFinishedCompletelyEvent;
            if (handler != null) handler();
        }

        public ICaptionStrategy DotsCaptionStrategy { get; set; }

        public bool PuzzleDone { get; private set; }

        public bool PuzzleInProcess { get; private set; }

        public void InitWithTaskModel(TaskModel model, ICaptionStrategy captionStrategy)
        {
            // The model and caption strategy must be set before DrawTask, because DrawPoints reads
            // both.
            _taskModel = model;
            DotsCaptionStrategy = captionStrategy;
            PuzzleDone = PuzzleInProcess = false;
        }

        private void DrawTask(UITexture backTexture, UITexture picTexture)
        {
            if (backTexture == null || picTexture == null)
            {
                Debug.LogError("DotsGameTask - DrawTask: Back widget or picture widget are NULL");
                return;
            }

            // A missing texture is only logged; the dots are still drawn.
            backTexture.mainTexture = Resources.Load("Images/Backgrounds/" + _taskModel.BackgroundName + "_bg_1920x1200", typeof(Texture)) as Texture;
            if (backTexture.mainTexture == null)
            {
                Debug.LogError("DotsGameTask - DrawTask: I can not found background image with name:" + _taskModel.BackgroundName + "_bg_1920x1200");
            }

            picTexture.mainTexture = Resources.Load("Images/Things/" + _taskModel.ThingName, typeof(Texture)) as Texture;
            if (picTexture.mainTexture == null)
            {
                Debug.LogError("DotsGameTask - DrawTask: I can not found picture image with name:" + _taskModel.ThingName);
            }
            PuzzleDone = PuzzleInProcess = false;

            if (picTexture.mainTexture != null)
            {
                // The widget size is the texture's pixel size divided by the coefficient. For
                // example, 1000 px with a coefficient of 2 gives 500.
                picTexture.width = (int)(picTexture.mainTexture.width / ResourcesHelpers.GraphicCoefficient.GetCoefficient());
                picTexture.height = (int)(picTexture.mainTexture.height / ResourcesHelpers.GraphicCoefficient.GetCoefficient());
            }


            // This runs after the picture is sized, because the dots are parented and measured
            // against this widget's parent.
            DrawPoints(picTexture);
        }

        public void DrawTask()
        {
            DrawTask(BackTexture, PictureTexture);
        }

        private void RemoveDotsFromSceneAndList()
        {
            // This destroys every object in the scene with that tag, not only dots this drawer
            // made.
            foreach (GameObject dot in GameObject.FindGameObjectsWithTag("DeleteBeforeNewTask"))
            {
                UnityEngine.Object.DestroyObject(dot);
            }
            _pointsList.Clear();
        }

        private void DrawPoints(UITexture textureForPoints)
        {
            RemoveDotsFromSceneAndList();

            int amountOfDotValues = _taskModel.Dots.Length;
            // A random start point and direction mean each draw walks the same closed outline from
            // a different place. With 5 points, start 3 and direction +1, the dots take model
            // points 4, 0, 1, 2, 3 and are captioned 0 to 4. An empty Dots array spawns nothing.
            int plusOrMinusInDotsIndex = new System.Random().Next(2);
            int indexInDotsArray = new System.Random().Next(amountOfDotValues);

            for (int i = 0; i < _taskModel.Dots.Length; i++)
            {
                indexInDotsArray += plusOrMinusInDotsIndex == 0 ? 1 : -1;
                // Adding the count before the modulo keeps the index non-negative when stepping -1
                // from 0.
                indexInDotsArray = (indexInDotsArray + amountOfDotValues) % amountOfDotValues;

                var dotTemp = NGUITools.AddChild(textureForPoints.transform.parent.gameObject, DotPrefab).GetComponent<Dot>();
                // Each dot gets the first two entries of the chosen model point as strings, its
                // draw order i as index, and the caption for i.
                dotTemp.InitWithModel(new DotModel(
                                                    _taskModel.Dots[indexInDotsArray].Array[0].ToString(),
                                                    _taskModel.Dots[indexInDotsArray].Array[1].ToString(),
                                                    i,
                                                    DotsCaptionStrategy.GetCaption(i)
                                                    ));

                // Dot reads this as whole seconds before a target turns orange; a negative value
                // never turns it orange.
                dotTemp.DelayBeforeTargetSetting = (int)GlobalApplication.AppOptions.HintMode;
                dotTemp.Draw(textureForPoints);
                _pointsList.Add(dotTemp);
            }
        }

        public void UnloadTask()
        {
            // Each widget reference is cleared before its asset is unloaded, so no widget keeps
            // showing an unloaded texture.
            var texture = BackTexture.mainTexture;
            BackTexture.mainTexture = null;
            Resources.UnloadAsset(texture);
            texture = PictureTexture.mainTexture;
            PictureTexture.mainTexture = null;
            Resources.UnloadAsset(texture);
        }

        private static Vector3 GetAbsolutePosition(GameObject dot)
        {
            // This subtracts half the widget size from the position to get the bottom-left corner.
            // For example, position (100, 50) with size 40 gives (80, 30).
            var x = dot.transform.localPosition.x - dot.GetComponent<Dot>().MyWidget.width / 2f;
            var y = dot.transform.localPosition.y - dot.GetComponent<Dot>().MyWidget.height / 2f;
            return new Vector3(x, y);
        }

        /// <summary>
        /// Определяет, принадлежит ли точка объекту
        /// </summary>
        /// <param name="dot">Проверяемый объект</param>
        /// <param name="touchPosition">Проверяемая точка в коорд. меню</param>
        /// <param name="epsilon"> Расширение области объекта, точка в которую будет считаться принадл. объекту</param>
        /// <returns></returns>
        private bool IsNearly(GameObject dot, Vector3 touchPosition, int epsilon)
        {
            // Example: corner (80, 30), size 40 and epsilon 30 accept x in (50, 150) and y in (0,
            // 100), bounds excluded.
            Vector3 absotutePosition = GetAbsolutePosition(dot);
            float dotWidth = dot.GetComponent<Dot>().MyWidget.width;
            float dotHeight = dot.GetComponent<Dot>().MyWidget.height;

            return
                absotutePosition.x - epsilon < touchPosition.x && //Слева
                absotutePosition.x + dotWidth + epsilon > touchPosition.x && //Справа
                absotutePosition.y - epsilon < touchPosition.y && //Снизу
                absotutePosition.y + dotHeight + epsilon > touchPosition.y; //Сверху
        }

        private void DotTargetClick(Dot dClicked)
        {
            // The touched target becomes the source, every dot before it is marked connected, and
            // the next dot becomes the new target.
            dClicked.TouchStatus = DotStatus.StatusSource;
            _sourceDot = dClicked;
            int indexOfClickedDot = _pointsList.IndexOf(dClicked);
            if (indexOfClickedDot == -1)
            {
                Debug.LogError("DotGameTask - DotTargetClick: I can not found this dot in my list");
                return;
            }
            for (int i = 0; i < indexOfClickedDot; i++)
            {
                _pointsList[i].TouchStatus = DotStatus.StatusConnected;
            }
            if (indexOfClickedDot != (_pointsList.Count - 1))
            {
                _pointsList[indexOfClickedDot + 1].TouchStatus = DotStatus.StatusTarget;
                _targetDot = _pointsList[indexOfClickedDot + 1];
            }
            // The sound comes from the dot's model index, so it follows the caption strategy, such
            // as "n3".
            if (GlobalApplication.AppOptions.PlayPointsSound) ApplicationBase.MediaPlayer.DeferredSoundPlay(
                                                DotsCaptionStrategy.GetSoundName(dClicked.DotModel.Index), 10);

            // The first dot has no earlier dot to join; touching it marks the puzzle as under way.
            if (indexOfClickedDot == 0)
            {
                OnDotClickedEvent();
                PuzzleInProcess = true;
            }
            else if (indexOfClickedDot == _pointsList.Count - 1)
            {
                // The last dot: a line is drawn from the previous dot to it and from it back to
                // dot 0. Clearing the source and target stops the rubber-band line and any further
                // target hits.
                OnDotClickedEvent();
                _pointsList[indexOfClickedDot - 1].DrawLineToNextDot(dClicked);
                _pointsList[indexOfClickedDot].DrawLineToNextDot(_pointsList[0]);
                _sourceDot = _targetDot = null;
                // Next(1, CorrectSoundsCount + 1) yields 1..28, one of the 28 sounds correct1 to correct28.
                if (GlobalApplication.AppOptions.PlayFinishMusic) ApplicationBase.MediaPlayer.DeferredSoundPlay("correct" + new System.Random().Next(1, CorrectSoundsCount + 1), 1500);
                // A one-shot 750 ms timer on the background object runs the final animations, then
                // stops and removes itself.
                var delayBeforeAnimationDispTimer = BackTexture.gameObject.AddComponent<DispatcherTimer>();
                delayBeforeAnimationDispTimer.Interval = new TimeSpan(0, 0, 0, 0, 750);
                delayBeforeAnimationDispTimer.Begin();

                delayBeforeAnimationDispTimer.Tick += (sender, e) =>
                {
                    RunFinalAnimations();
                    delayBeforeAnimationDispTimer.Stop();
                    Destroy(delayBeforeAnimationDispTimer);
                };
            }
            else
            {
                OnDotClickedEvent();
                // A middle dot: the previous dot's line is fixed onto this one.
                _pointsList[indexOfClickedDot - 1].DrawLineToNextDot(dClicked);
            }
        }

        /// <summary>
        /// This does nothing when BackTexture is null, and in that case PuzzleDone is never set.
        /// </summary>
        private void RunFinalAnimations()
        {
            if (BackTexture != null)
            {
                var storyboard = BackTexture.GetComponent<Storyboard>() ?? BackTexture.gameObject.AddComponent<Storyboard>();

                var time = TimeSpan.FromMilliseconds(1500);

                // The picture fades to full opacity over 1500 ms; Clear sets its alpha to 0
                // beforehand.
                var pictureAnimation = new DoubleAnimation { To = 1f, Duration = time };
                pictureAnimation.Tick += (object value) => PictureTexture.alpha = (float)value;
                storyboard.Children.Add(pictureAnimation);

                for (int i = 0; i < _pointsList.Count; i++)
                {
                    var dot = _pointsList[i];
                    // The dots fade from 1 over 0.7 × 1500 = 1050 ms, so they are gone before the
                    // picture has fully appeared.
                    var dotAnimation = new DoubleAnimation { From = 1f, Duration = TimeSpan.FromMilliseconds(time.TotalMilliseconds * 0.7f) };
                    dotAnimation.Tick += (object value) =>
                    {
                        dot.MyWidget.alpha = (float)value;
                        dot.MyCaptionLabel.alpha = (float)value;
                        // The line keeps the red of Dot.RedColor (0.8, 0, 0) while only its alpha
                        // changes.
                        dot.MyLineRenderer.SetColors(new Color(0.8f, 0, 0, (float)value), new Color(0.8f, 0, 0, (float)value));
                    };
                    storyboard.Children.Add(dotAnimation);
                }

                storyboard.Completed += (sender, e) =>
                {
                    storyboard.Stop();

                    if (GlobalApplication.AppOptions.PlayTitleSound) ApplicationBase.MediaPlayer.DeferredSoundPlay("Things/" + _taskModel.ThingName, 1500);

                    // The event fires before PuzzleDone is set, so handlers still see PuzzleDone
                    // as false.
                    OnPuzzleFinishedCompletelyEvent();

                    PuzzleDone = true;
                    PuzzleInProcess = false;
                    storyboard.Stop();
                };
                storyboard.Begin();
            }
        }

        public void Clear()
        {
            // Sounds are stopped and dots removed, and the picture is hidden so the next final
            // fade can show it again.
            ApplicationBase.MediaPlayer.StopAllSounds();
            RemoveDotsFromSceneAndList();
            if (PictureTexture != null)
                PictureTexture.alpha = 0;
        }

        public void PointerManipulationHandler(Pointer currentPointerRaw)
        {
            var currentPointer = new Pointer(currentPointerRaw.Id, currentPointerRaw.Action,
                                             currentPointerRaw.Position);

            foreach (Dot dotUnit in _pointsList)
            {
                // The screen position is shifted to a centre origin and divided by the parent
                // scale. For example, on a 1920×1200 screen with scale 2, a touch at (1060, 700)
                // becomes (50, 50). The 30-unit margin enlarges each dot's hit area.
                if (IsNearly(dotUnit.gameObject, new Vector3(
                                                         currentPointer.Position.x - Screen.width/2,
                                                         currentPointer.Position.y - Screen.height/2)/PictureTexture.transform.parent.localScale.x, 30))
                {
                    Debug.Log("nearly " + dotUnit.name);
                    // Only the current target reacts. The loop keeps going after a hit, so if the
                    // newly made target also lies in range, it is taken in the same call.
                    switch (dotUnit.TouchStatus)
                    {
                        case DotStatus.StatusNone:
                            break;
                        case DotStatus.StatusTarget:
                            DotTargetClick(dotUnit);
                            break;
                        case DotStatus.StatusSource:
                            break;
                        case DotStatus.StatusConnected:
                            break;
                    }
                }
            }

            // While a source exists, its line follows the pointer and collapses on release. Once
            // the loop is closed and the puzzle is done, any pointer event replays the picture's
            // title sound.
            if(_sourceDot!=null)
            {
                _sourceDot.DrawLineToPoint(new Vector3(currentPointer.Position.x - Screen.width/2,
                                            currentPointer.Position.y - Screen.height/2) / 
                                            PictureTexture.transform.parent.transform.localScale.x);
                if (currentPointer.Action == PointerActionEnum.Up)
                {
                    _sourceDot.CancelAllLinesFromLineRenderer();
                }
            }
            else if(PuzzleDone)
            {
                ApplicationBase.MediaPlayer.DeferredSoundPlay("Things/" + _taskModel.ThingName, 10);
                    
            }


        }

        public void PreloadModels()
        {
        }
    }
}
