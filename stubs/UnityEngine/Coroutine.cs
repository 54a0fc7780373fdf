// Stand-in for Unity's Coroutine: runs an IEnumerator step by step, nested ones included, as EngineLoop advances.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal bool Done;
        internal int LastFrame;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _waitFor;
        double _resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (_waitFor is WaitForSeconds)
                {
                    return Time.Now + 1e-5 >= _resumeAt;
                }
                if (_waitFor is CustomYieldInstruction)
                {
                    return !((CustomYieldInstruction)_waitFor).keepWaiting;
                }
                if (_waitFor is Coroutine)
                {
                    return ((Coroutine)_waitFor).Done;
                }
                return true;
            }
        }

        internal void Run()
        {
            LastFrame = EngineLoop.FrameCount;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (!moved)
                {
                    _stack.Pop();
                    continue;
                }
                _waitFor = top.Current;
                if (_waitFor is IEnumerator)
                {
                    _stack.Push((IEnumerator)_waitFor);
                    continue;
                }
                if (_waitFor is WaitForSeconds)
                {
                    _resumeAt = Time.Now + ((WaitForSeconds)_waitFor).Seconds;
                }
                return;
            }
            Done = true;
        }
    }
}
