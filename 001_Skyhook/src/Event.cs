using System.Collections.Generic;
using System.Drawing;

namespace Skyhook
{
    /// <summary>
    /// The Raise helpers skip the call when no handler is attached, because invoking a null
    /// delegate throws.
    /// </summary>
    public class Events
    {
        public delegate void EmptyEvent();

        public static void RaiseEmptyEvent(EmptyEvent evnt)
        {
            if (evnt != null)
                evnt();
        }

        public delegate void PointEvent(Point position);

        public static void RaisePointEvent(PointEvent evnt, Point position)
        {
            if (evnt != null)
                evnt(position);
        }

        public delegate void IntEvent(int p);

        public static void RaiseIntEvent(IntEvent evnt, int p)
        {
            if (evnt != null)
                evnt(p);
        }
    }

    /// <summary>
    /// Генерическая реализация события
    /// </summary>
    /// <typeparam name="T">Тип делегата</typeparam>
    /// <typeparam name="V">Тип создателя события</typeparam>
    public abstract class Event<T, V> where T : class where V:class
    {
        /// <summary>
        /// The same handler can be added twice and is then called twice. Unsubscribe removes one
        /// occurrence per call. Raise re-reads Count on each pass, so a handler added during Raise
        /// is called in that same pass.
        /// </summary>
        private List<T> Subscriptions = new List<T>();

        /// <summary>
        /// Вызывается при добавлении обработчика события
        /// </summary>
        public void Subscribe(T obj) { Subscriptions.Add(obj); }

        /// <summary>
        /// Вызывается при удалении обработчика события
        /// </summary>
        public void Unsubscribe(T obj) { Subscriptions.Remove(obj); }

        /// <summary>
        /// Вызывается при возбуждении события
        /// </summary>
        public void Raise(V caller) { for (int i = 0; i < Subscriptions.Count; i++) { Call(caller, Subscriptions[i]); } }

        /// <summary>
        /// Вызывает функцию обработчика
        /// </summary>
        protected abstract void Call(V caller, T subsriber);
    }
}
