// Stand-in for UniRx's MessageBroker: messages published and received by type, on System.Reactive subjects.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace UniRx
{
    public interface IMessageBroker
    {
        void Publish<T>(T message);
        IObservable<T> Receive<T>();
    }

    public class MessageBroker : IMessageBroker
    {
        public static readonly IMessageBroker Default = new MessageBroker();
        private Dictionary<Type, object> subjects = new Dictionary<Type, object>();

        public void Publish<T>(T message)
        {
            GetSubject<T>().OnNext(message);
        }

        public IObservable<T> Receive<T>()
        {
            return GetSubject<T>();
        }

        private Subject<T> GetSubject<T>()
        {
            object subject;
            if (!subjects.TryGetValue(typeof(T), out subject))
            {
                subject = new Subject<T>();
                subjects.Add(typeof(T), subject);
            }
            return (Subject<T>)subject;
        }
    }
}
