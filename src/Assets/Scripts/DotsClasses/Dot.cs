/*
 * A MonoBehaviour for one puzzle point. It places itself on the canvas from DotModel coordinates,
 * sizes its widget and caption by canvas height, and colours itself by touch status. A target
 * turns orange after a delay, while source and connected dots are red. It draws one LineRenderer
 * segment from its centre to another dot or point. InitWithModel must run before Draw, which
 * fetches the line renderer and makes dot 0 the first target.
 */
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Timer;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.Pages;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.DotsClasses
{
    public class Dot : MonoBehaviour
    {
        /// <summary>
        /// These are fractions of canvas height: with a canvas height of 1200 a dot is 1200 × 0.075
        /// = 90 px.
        /// </summary>
        public static readonly float DotSizeCoeff;
        public static readonly float LineSizeCoeff;
        
        /// <summary>
        /// Draw looks up the current caption mode here, so a mode without an entry would throw
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<OptionsProvider.EnumCaption, float> LabelSizeCoeff;

        public static readonly Color RedColor;
        public static readonly Color OrangeColor;
        public static readonly Color BlueColor;

        public UILabel MyCaptionLabel;
        public UIWidget MyWidget;
        public DotModel DotModel;
        /// <summary>
        /// The coordinate space of DotModel X and Y, scaled onto the actual canvas size.
        /// </summary>
        public readonly Vector2 BaseOfDotCoordinates = new Vector2(1250, 750);

        private DotStatus _touchStatus =DotStatus.StatusNone;

        static Dot()
        {
            DotSizeCoeff = 0.075f;
            LineSizeCoeff = 0.06f;
            LabelSizeCoeff = new Dictionary<OptionsProvider.EnumCaption, float>{
                {OptionsProvider.EnumCaption.LowerCase,0.65f},
                {OptionsProvider.EnumCaption.Numbers,0.6f},
                {OptionsProvider.EnumCaption.UpperCase,0.6f}
            };

            RedColor = new Color(0.8f, 0, 0);
            OrangeColor = new Color(1f, 0.6f, 0);
            BlueColor = new Color(0f, 0f, 0.545098066329956f);
        }

        public LineRenderer MyLineRenderer { get; private set; }

        /// <summary>
        /// Отвечает время, через которое изменит цвет на маркер
        /// активной точки (чтобы за это время можно было ознакомиться с картинкой)
        /// </summary>
        public int DelayBeforeTargetSetting { get; set; }

        public DotStatus TouchStatus
        {
            get { return _touchStatus; }
            set
            {
                // Target leaves this at blue, so a target stays blue until its timer fires, or for
                // good when the delay is negative.
                Color backColor = Dot.BlueColor;
                _touchStatus = value;
                switch (_touchStatus)
                {
                    case DotStatus.StatusNone:
                        backColor = Dot.BlueColor;
                        break;
                    case DotStatus.StatusTarget:
                        if (gameObject != null && DelayBeforeTargetSetting >= 0)
                        {
                            SetOrangeColorWithDelay();
                        }
                        break;
                    case DotStatus.StatusSource:
                        backColor = Dot.RedColor;
                        break;
                    case DotStatus.StatusConnected:
                        backColor = Dot.RedColor;
                        break;
                }
                if(MyWidget!=null)
                {
                    MyWidget.color = backColor;
                }
            }
        }

        private void SetOrangeColorWithDelay()
        {
            // The interval is in whole seconds. On the tick the status is checked again, so a dot
            // already passed by then is not painted orange.
            var delayBeforeImageDispTimer = gameObject.AddComponent<DispatcherTimer>();
            delayBeforeImageDispTimer.Interval = new System.TimeSpan(0, 0, DelayBeforeTargetSetting);
            delayBeforeImageDispTimer.Begin();

            delayBeforeImageDispTimer.Tick += (sender, e) =>
            {
                if (_touchStatus == DotStatus.StatusTarget && MyWidget != null)
                {
                    MyWidget.color = OrangeColor;
                }
                
                delayBeforeImageDispTimer.Stop();
            };
        }

        public void InitWithModel(DotModel model)
        {
            DotModel = model;
            // -1 is set before the status so initialisation starts no orange timer.
            DelayBeforeTargetSetting = -1;
            TouchStatus = DotStatus.StatusNone;
            // Draw and the line methods use this renderer, so it must be fetched before them.
            MyLineRenderer = gameObject.GetComponent<LineRenderer>();

        }


        public void Draw(UIWidget canvasWidget)
        {
            // The size comes from the canvas widget's parent, not from the canvas widget itself.
            UIWidget parentWidget = canvasWidget.transform.parent.GetComponent<UIWidget>();
            var canvasSizes = new Vector2(parentWidget.width, parentWidget.height);

            gameObject.name = "_Dot_" + DotModel.Caption;
            gameObject.transform.localPosition = new Vector3(GetCoordsToBottomLeftOfScreen(canvasSizes).x,
                GetCoordsToBottomLeftOfScreen(canvasSizes).y, -4f);

            MyCaptionLabel.text = DotModel.Caption;
            // Example: canvas height 1200, the Numbers mode coefficient 0.6 and font size 40 give
            // 1200 × 0.075 × 0.6 / 40 = 1.35.
            MyCaptionLabel.transform.localScale =
                new Vector3(canvasSizes.y * DotSizeCoeff * LabelSizeCoeff[((OptionsProvider)ApplicationBase.Options).CaptionMode],
                    canvasSizes.y * DotSizeCoeff * LabelSizeCoeff[((OptionsProvider)ApplicationBase.Options).CaptionMode], 1f) /
                MyCaptionLabel.fontSize;
            MyLineRenderer.SetColors(Dot.RedColor, Dot.RedColor);
            // Line width is a fixed coefficient and does not scale with the canvas.
            MyLineRenderer.SetWidth(LineSizeCoeff,
                LineSizeCoeff);
            
            MyWidget.MakePixelPerfect();
            // Pixel-perfect sizing is overridden with a square side of canvas height ×
            // DotSizeCoeff.
            MyWidget.width = MyWidget.height = (int)(canvasSizes.y * Dot.DotSizeCoeff);
            // GameTaskDrawer sets DelayBeforeTargetSetting before calling Draw, so dot 0's orange
            // timer uses the hint delay.
            TouchStatus = DotModel.Index == 0 ? DotStatus.StatusTarget : DotStatus.StatusNone;

        }

        public void DrawLineToNextDot(Dot nextDot)
        {
            DrawLineToPoint(new Vector3(nextDot.gameObject.transform.localPosition.x,
                                        nextDot.gameObject.transform.localPosition.y,0f));
        }

        public void DrawLineToPoint(Vector3 pointCoordinates)
        {
            //все это для пересчета координат, чтобы правильно отрисовывалась линия
            float xDeltaCoordinates = (pointCoordinates.x -
                                       gameObject.transform.localPosition.x);
            float yDeltaCoordinates = (pointCoordinates.y -
                                       gameObject.transform.localPosition.y);

            MyLineRenderer.SetPosition(0, new Vector3(0, 0, 1));
            MyLineRenderer.SetPosition(1, new Vector3(xDeltaCoordinates, yDeltaCoordinates, 1));

        }

        public void CancelAllLinesFromLineRenderer()
        {
            // Collapsing both points to the origin hides the line.
            if (MyLineRenderer != null)
            {
                MyLineRenderer.SetPosition(0, new Vector3(0, 0));
                MyLineRenderer.SetPosition(1, new Vector3(0, 0));
            }

        }

        private Vector2 GetCoordsToBottomLeftOfScreen(Vector2 canvasSizes)
        {
            // This simplifies to X/1250 × width − width/2 and height/2 − Y/750 × height. Model (0,
            // 0) is the canvas's top-left, Y runs downward, and the result is measured from the
            // canvas centre. With a 1600×960 canvas, (625, 375) maps to (0, 0).
            float xToReturn = DotModel.X / BaseOfDotCoordinates.x * canvasSizes.x +
                              (Screen.width - canvasSizes.x) / 2f - Screen.width / 2f;

            float yToReturn = (-DotModel.Y / BaseOfDotCoordinates.y) * canvasSizes.y +
                              canvasSizes.y + (Screen.height - canvasSizes.y) / 2f - Screen.height / 2f;

            return new Vector2(xToReturn, yToReturn);
        }

    }
}
