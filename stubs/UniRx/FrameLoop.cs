// UniRx's Unity bridge, as partial parts of UniRx's own classes (the library itself comes from npm):
// Observable.EveryUpdate, Observable.TimerFrame, Scheduler.MainThreadIgnoreTimeScale, AddTo(Component),
// and a frame-loop scheduler set as the default for time-based operations, so that Observable.Timer counts
// scaled game time on the frame loop, as UniRx does inside Unity, never on another thread.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UniRx
{
    public enum FrameCountType { Update }

    public static partial class Observable
    {
        public static IObservable<long> EveryUpdate() => Create<long>(observer =>
        {
            long count = 0;
            return FrameLoop.OnFrame(() => observer.OnNext(count++));
        });

        /// <summary>
        /// frameCountType is never read, and Update is its only value here; UniRx's FrameCountType
        /// also has FixedUpdate and EndOfFrame.
        /// </summary>
        public static IObservable<long> TimerFrame(int dueTimeFrameCount, FrameCountType frameCountType = FrameCountType.Update) =>
            Create<long>(observer =>
            {
                var frames = 0;
                IDisposable subscription = null;
                subscription = FrameLoop.OnFrame(() =>
                {
                    if (++frames < dueTimeFrameCount) return;
                    subscription.Dispose();
                    observer.OnNext(0);
                    observer.OnCompleted();
                });
                return subscription;
            });
    }

    public static partial class Scheduler
    {
        public static IScheduler MainThreadIgnoreTimeScale { get; } = new FrameLoop.FrameScheduler(true);
    }

    public static partial class DisposableExtensions
    {
        // Disposes when the component's GameObject is destroyed.
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            if (component == null) { disposable.Dispose(); return disposable; }
            (component.gameObject.OnDestroyed ?? (component.gameObject.OnDestroyed = new List<IDisposable>())).Add(disposable);
            return disposable;
        }
    }

    public static class FrameLoop
    {
        private static readonly List<Action> Frames = new List<Action>();
        private static readonly List<(FrameScheduler scheduler, TimeSpan due, Action action)> Timed = new List<(FrameScheduler, TimeSpan, Action)>();
        private static readonly FrameScheduler GameTime = new FrameScheduler(false);

        static FrameLoop()
        {
            Scheduler.DefaultSchedulers.TimeBasedOperations = GameTime;
        }

        // Called by the engine's frame loop after tweens.
        public static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            GameTime.Clock += TimeSpan.FromSeconds(deltaTime);
            ((FrameScheduler) Scheduler.MainThreadIgnoreTimeScale).Clock += TimeSpan.FromSeconds(unscaledDeltaTime);
            foreach (var frame in Frames.ToList())
            {
                if (!Frames.Contains(frame)) continue;
                try { frame(); }
                catch (Exception e)
                {
                    // As inside Unity: the error is logged and that stream stops.
                    Frames.Remove(frame);
                    Debug.LogException(e);
                }
            }
            foreach (var timed in Timed.Where(t => t.due <= t.scheduler.Clock).ToList())
            {
                Timed.Remove(timed);
                try { timed.action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        public static void Clear()
        {
            Frames.Clear();
            Timed.Clear();
        }

        internal static IDisposable OnFrame(Action action)
        {
            Frames.Add(action);
            return Disposable.Create(() => Frames.Remove(action));
        }

        internal class FrameScheduler : IScheduler
        {
            private readonly bool _ignoreTimeScale;
            public TimeSpan Clock;

            public FrameScheduler(bool ignoreTimeScale) { _ignoreTimeScale = ignoreTimeScale; }

            /// <summary>
            /// Now counts game time up from DateTimeOffset.MinValue, so it advances only when Tick
            /// runs; UniRx's main-thread scheduler reports the wall clock as Now.
            /// </summary>
            public DateTimeOffset Now => DateTimeOffset.MinValue + Clock;

            public IDisposable Schedule(Action action) => Schedule(TimeSpan.Zero, action);

            public IDisposable Schedule(TimeSpan dueTime, Action action)
            {
                var entry = (this, Clock + Scheduler.Normalize(dueTime), action);
                Timed.Add(entry);
                return Disposable.Create(() => Timed.Remove(entry));
            }
        }
    }
}
