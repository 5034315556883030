// Stand-in for Silverlight for Windows Phone's System.Windows.Media, .Imaging and .Animation: only
// what HappyTap uses. Nothing is drawn, and storyboards animate no values: they only run their time
// on the phone's clock and then raise Completed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Markup;
using Microsoft.Phone;

namespace System.Windows.Media
{
    public class Brush : DependencyObject
    {
    }

    /// <summary>A brush of one colour, by name or as #AARRGGBB.</summary>
    public class SolidColorBrush : Brush
    {
        private readonly uint argb;

        internal SolidColorBrush(string text)
        {
            // Only the eight-digit #AARRGGBB form and known colour names parse here; Silverlight
            // also takes #RGB, #ARGB and #RRGGBB, which throw in this stub.
            if (text.StartsWith("#") && text.Length == 9)
                argb = uint.Parse(text.Substring(1), NumberStyles.HexNumber);
            else if (System.Drawing.Color.FromName(text).IsKnownColor)
                argb = (uint)System.Drawing.Color.FromName(text).ToArgb();
            else
                throw new FormatException("Not a colour: " + text);
        }
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
    }

    public class ImageSource : DependencyObject
    {
    }

    public enum Stretch { Uniform }

    public class Projection : DependencyObject
    {
    }

    public class PlaneProjection : Projection
    {
        public double RotationY { get; set; }
    }

    public class Transform : DependencyObject
    {
    }

    public class CompositeTransform : Transform
    {
        public double TranslateY { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline : DependencyObject
    {
        /// <summary>How long this runs once begun.</summary>
        internal virtual TimeSpan Length
        {
            get { return TimeSpan.Zero; }
        }
    }

    [ContentProperty("Children")]
    public class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = new DependencyProperty(typeof(string));
        public static readonly DependencyProperty TargetPropertyProperty = new DependencyProperty(typeof(string));

        public Storyboard()
        {
            Children = new List<Timeline>();
        }

        public List<Timeline> Children { get; private set; }
        public event EventHandler Completed;

        /// <summary>The control whose .xaml holds this storyboard: its targets are named there.</summary>
        internal FrameworkElement NameScope;

        /// <summary>Starts over; Completed follows once the longest child has run.</summary>
        public void Begin()
        {
            foreach (Timeline child in Children)
            {
                var name = (string)child.GetValue(TargetNameProperty);
                if (name == null || NameScope.FindName(name) == null)
                    throw new InvalidOperationException("Cannot resolve TargetName " + name + ".");
            }
            PhoneHost.Schedule(this, Children.Max(child => child.Length), () =>
            {
                if (Completed != null)
                    Completed(this, EventArgs.Empty);
            });
        }

        public void Stop()
        {
            PhoneHost.Cancel(this);
        }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        /// <summary>
        /// A TimeSpan in this stub; Silverlight's Duration is a Duration struct that can also be
        /// Automatic or Forever.
        /// </summary>
        public TimeSpan Duration { get; set; }

        internal override TimeSpan Length
        {
            get { return Duration; }
        }
    }

    [ContentProperty("KeyFrames")]
    public class DoubleAnimationUsingKeyFrames : Timeline
    {
        public DoubleAnimationUsingKeyFrames()
        {
            KeyFrames = new List<EasingDoubleKeyFrame>();
        }

        public List<EasingDoubleKeyFrame> KeyFrames { get; private set; }

        internal override TimeSpan Length
        {
            // Takes the last key frame's time, so the frames are read as if in order; Silverlight
            // uses the latest KeyTime whatever the order of the frames.
            get { return KeyFrames.Last().KeyTime; }
        }
    }

    public class EasingDoubleKeyFrame : DependencyObject
    {
        public TimeSpan KeyTime { get; set; }
        public double Value { get; set; }
    }
}
