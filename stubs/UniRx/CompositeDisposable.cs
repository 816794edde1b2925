// Stand-in for UniRx's CompositeDisposable, handing on to System.Reactive's.
using System;

namespace UniRx
{
    public sealed class CompositeDisposable : IDisposable
    {
        private System.Reactive.Disposables.CompositeDisposable disposables = new System.Reactive.Disposables.CompositeDisposable();

        public void Add(IDisposable item)
        {
            disposables.Add(item);
        }

        public void Dispose()
        {
            disposables.Dispose();
        }
    }
}
