// Stands in for the RSG promise library: Resolve/Reject, Then and Catch; handlers run at once when already settled.
using System;
using System.Collections.Generic;

namespace RSG
{
    public interface IPromise
    {
        IPromise Then(Action onResolved);

        IPromise Catch(Action<Exception> onRejected);
    }

    public interface IPromise<PromisedT>
    {
        IPromise Then(Action<PromisedT> onResolved);
    }

    public class Promise : IPromise
    {
        internal int state;
        private Exception error;
        private readonly List<Action> waiting = new List<Action>();

        public void Resolve()
        {
            Settle(1, null);
        }

        public void Reject(Exception ex)
        {
            Settle(2, ex);
        }

        /// <summary>
        /// Settling twice is not checked in this stub; RSG throws when an already resolved or
        /// rejected promise is settled again.
        /// </summary>
        private void Settle(int newState, Exception ex)
        {
            state = newState;
            error = ex;
            foreach (var a in waiting)
            {
                a();
            }
            waiting.Clear();
        }

        internal void OnSettled(Action a)
        {
            if (state == 0)
            {
                waiting.Add(a);
            }
            else
            {
                a();
            }
        }

        public IPromise Then(Action onResolved)
        {
            var result = new Promise();
            OnSettled(() => Run(result, state == 1, () => onResolved(), error));
            return result;
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            var result = new Promise();
            OnSettled(() => Run(result, state == 2, () => onRejected(error), null));
            return result;
        }

        private static void Run(Promise result, bool runHandler, Action handler, Exception passOn)
        {
            if (!runHandler)
            {
                if (passOn == null)
                {
                    result.Resolve();
                }
                else
                {
                    result.Reject(passOn);
                }
                return;
            }
            try
            {
                handler();
            }
            catch (Exception e)
            {
                result.Reject(e);
                return;
            }
            result.Resolve();
        }
    }

    public class Promise<PromisedT> : IPromise<PromisedT>
    {
        private readonly Promise core = new Promise();
        private PromisedT value;

        public void Resolve(PromisedT value)
        {
            this.value = value;
            core.Resolve();
        }

        public void Reject(Exception ex)
        {
            core.Reject(ex);
        }

        public IPromise Then(Action<PromisedT> onResolved)
        {
            return core.Then(() => onResolved(value));
        }
    }
}
