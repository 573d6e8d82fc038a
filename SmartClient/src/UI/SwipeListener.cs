/*
 * Detects horizontal swipes on a view by attaching a pan gesture recognizer and raising a
 * direction event when the pan completes. While the pan is running, each update records its total
 * offset, and on completion the last recorded offset decides the direction.
 */
using System;
using Xamarin.Forms;

namespace SmartClient.UI
{
    public class SwipeEventArgs : EventArgs
    {
        public View Control { get; set; }

        public SwipeEventArgs(View control)
        {
            Control = control;
        }
    }

    public class SwipeListener : Xamarin.Forms.PanGestureRecognizer
    {
        /// <summary>
        /// The last cumulative pan offsets seen while the gesture was running.
        /// </summary>
        double translatedX;
        double translatedY;

        public SwipeListener(View view) : base()
        {
            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += onPanUpdated;
            // The recognizer is attached to the view itself, so the sender in onPanUpdated is that
            // view.
            view.GestureRecognizers.Add(panGesture);
        }

        private void onPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            View view = (View)sender;

            // Only Running and Completed matter. Horizontal travel must exceed vertical travel: a
            // total of (-80, 30) raises SwipedFromRightToLeft, while (40, -60) raises nothing.
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    try
                    {
                        translatedX = e.TotalX;
                        translatedY = e.TotalY;
                    }
                    catch (Exception)
                    {
                    }

                    return;

                case GestureStatus.Completed:
                    break;

                default:
                    return;
            }

            //Right to left
            if (translatedX < 0 && Math.Abs(translatedX) > Math.Abs(translatedY))
            {
                if (SwipedFromRightToLeft != null)
                {
                    SwipedFromRightToLeft(this, new SwipeEventArgs(view));
                }
            }
            else if (translatedX > 0 && translatedX > Math.Abs(translatedY))
            {
                if (SwipedFromLeftToRight != null)
                {
                    SwipedFromLeftToRight(this, new SwipeEventArgs(view));
                }
            }
        }

        public event EventHandler<SwipeEventArgs> SwipedFromLeftToRight;
        public event EventHandler<SwipeEventArgs> SwipedFromRightToLeft;
    }
}
