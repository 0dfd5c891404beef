// Stand-in for UnityEngine.Events (UnityEvent and its listeners) and UnityEngine.EventSystems
// (the pointer and drag handlers that the player's commands call).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate listener) => listeners.Add(listener);
        protected void Remove(Delegate listener) => listeners.Remove(listener);
        public void RemoveAllListeners() => listeners.Clear();

        // A listener's exception is logged, as Unity's console does, and the others still run.
        protected void Fire(params object[] args)
        {
            foreach (var listener in listeners.ToList())
            {
                try { listener.DynamicInvoke(args); }
                catch (TargetInvocationException e) { Player.LogException(e.InnerException); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Fire();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Fire(arg0);
    }

    /// <summary>
    /// Unity's three-argument event has AddListener, RemoveListener and Invoke; this stub declares
    /// none of them.
    /// </summary>
    public class UnityEvent<T0, T1, T2> : UnityEventBase { }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Empty here; Unity's carries the pointer's position, button and targets.
    /// </summary>
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
