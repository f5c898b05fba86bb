/*
 * Holds a FIFO queue of view states that are handled one by one. Enqueue and Clear return this, so
 * calls can be chained. Each State carries a Type, and HintState adds a hint sid and its
 * arguments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Core;

/// <summary>
/// used for State Machine (finish-state-relations little changed)
/// </summary>
/// 这种添加行为的写法可以搜索public  ViewStates Enqueue(ViewStates.State state)发现
public class ViewStates
{
    protected Queue<State> _queue;

    public ViewStates Enqueue(State state)
    {
        _queue.Enqueue(state);
        return this;
    }

    public State Dequeue()
    {
        // Returns null when the queue is empty, unlike Peek.
        return _queue.Count > 0 ? _queue.Dequeue() : null;
    }

    public bool Contains(State state)
    {
        // State does not override Equals, so this matches by reference only.
        return _queue.Contains(state);
    }

    public State Peek()
    {
        // Throws InvalidOperationException when the queue is empty.
        return _queue.Peek();
    }

    public ViewStates Clear()
    {
        _queue.Clear();
        return this;
    }

    public ViewStates()
    {
        _queue = new Queue<State>();
    }

    public enum Type
    {
        Hint,//可以在此列表中自己添加各种windows行为类型以及相应的类
    }

    public class State
    {
        protected Type _type;

        public Type Type
        {
            get { return _type; }
        }

        public State(Type type)
        {
            _type = type;
        }
    }

    public class HintState : State
    {
        protected int _hintSid;

        protected object[] _hintArgs;

        public int HintSid
        {
            get { return _hintSid; }
        }

        public object[] HintArgs
        {
            get { return _hintArgs; }
        }

        /// <summary>
        /// HintState(5) gives an empty HintArgs array, but an explicit null argument gives null.
        /// </summary>
        public HintState(int hintSid, params object[] hintArgs) : base(Type.Hint)
        {
            _hintSid = hintSid;
            _hintArgs = hintArgs;
        }
    }
}
