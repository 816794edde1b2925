// Stand-in for UniRx's Subscribe(Action<T>) extension, handing on to System.Reactive's.
using System;

// Global namespace, not UniRx: files importing both System and UniRx would find this and
// System.ObservableExtensions.Subscribe at once (CS0121); global extensions are found first.
public static class ObservableExtensions
{
    public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
    {
        return System.ObservableExtensions.Subscribe(source, onNext);
    }
}
