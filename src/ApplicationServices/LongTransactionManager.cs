/*
 * Exposes the host's long-transaction notifications as five .NET events, all served by one native
 * reactor. When an event gets its first handler, its add accessor calls reactorAddRef with that
 * event's bit, and the reactor is built the first time any bit is needed. When the last handler is
 * removed, the remove accessor calls reactorRelease with the same bit. The reactor calls back into
 * the internal Fire methods, which invoke whatever handlers are current. The delegate fields and
 * m_reactor are the shared state, and once m_reactor is set this class keeps it for the wrapper's
 * life.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Wraps the host's long transaction manager. The host owns it, so disposing never deletes it.
    /// </summary>
    [Wrapper("ZcApLongTransactionManager")]
    public sealed class LongTransactionManager : DisposableWrapper
    {
        /// <summary>
        /// Backing delegates for the events; null means the event has no handler, which is exactly
        /// what the add and remove accessors test to decide when to touch the reactor.
        /// </summary>
        private CheckingOutEventHandler m_pCheckingOutEvent;
        private LongTransactionEventHandler m_pCheckedOutEvent;
        private LongTransactionEventHandler m_pCheckingInEvent;
        private LongTransactionEventHandler m_pCheckedInEvent;
        private LongTransactionEventHandler m_pAbortedEvent;

        /// <summary>
        /// Native reactor for the long transaction notifications, built on the first subscription.
        /// Each event owns one bit: CheckingOut 1, CheckedOut 2, CheckingIn 4, CheckedIn 8,
        /// Aborted 16.
        /// </summary>
        private unsafe CLongTransactionReactorImpl* m_reactor;

        /// <summary>
        /// Only internal code creates the wrapper, handing it a pointer to the host object.
        /// </summary>
        internal LongTransactionManager(IntPtr unmanagedPointer)
            : base(unmanagedPointer, false)
        {
        }

        /// <summary>
        /// Left empty, so a disposal path that would free the native object does nothing here.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
        }

        public event CheckingOutEventHandler CheckingOut
        {
            add
            {
                // The bit is added only when the first handler arrives. With two handlers on
                // CheckingOut, reactorAddRef(1) runs once, and removing one handler keeps the bit
                // set.
                if (m_pCheckingOutEvent == null)
                {
                    reactorAddRef(1);
                }
                m_pCheckingOutEvent += value;
            }
            remove
            {
                // The null test runs after the removal, so the bit is cleared only when the last
                // handler has gone. Any remove that leaves the field null also calls
                // reactorRelease.
                m_pCheckingOutEvent -= value;
                if (m_pCheckingOutEvent == null)
                {
                    reactorRelease(1);
                }
            }
        }

        public event LongTransactionEventHandler CheckedOut
        {
            add
            {
                if (m_pCheckedOutEvent == null)
                {
                    // Same first-handler rule as CheckingOut, here for bit 2.
                    reactorAddRef(2);
                }
                m_pCheckedOutEvent += value;
            }
            remove
            {
                m_pCheckedOutEvent -= value;
                if (m_pCheckedOutEvent == null)
                {
                    reactorRelease(2);
                }
            }
        }

        public event LongTransactionEventHandler CheckingIn
        {
            add
            {
                if (m_pCheckingInEvent == null)
                {
                    // Bit 4, added on the first CheckingIn handler.
                    reactorAddRef(4);
                }
                m_pCheckingInEvent += value;
            }
            remove
            {
                m_pCheckingInEvent -= value;
                if (m_pCheckingInEvent == null)
                {
                    reactorRelease(4);
                }
            }
        }

        public event LongTransactionEventHandler CheckedIn
        {
            add
            {
                if (m_pCheckedInEvent == null)
                {
                    // Bit 8, added on the first CheckedIn handler.
                    reactorAddRef(8);
                }
                m_pCheckedInEvent += value;
            }
            remove
            {
                m_pCheckedInEvent -= value;
                if (m_pCheckedInEvent == null)
                {
                    reactorRelease(8);
                }
            }
        }

        public event LongTransactionEventHandler Aborted
        {
            add
            {
                if (m_pAbortedEvent == null)
                {
                    // Bit 16, added on the first Aborted handler. With handlers on both CheckedOut
                    // and Aborted, bits 2 and 16 have been added.
                    reactorAddRef(16);
                }
                m_pAbortedEvent += value;
            }
            remove
            {
                m_pAbortedEvent -= value;
                if (m_pAbortedEvent == null)
                {
                    reactorRelease(16);
                }
            }
        }

        /// <summary>
        /// The Fire* methods are called from the reactor side; each runs its handlers synchronously.
        /// </summary>
        internal void FireCheckingOut(CheckingOutEventArgs e)
        {
            if (m_pCheckingOutEvent != null)
            {
                // A multicast delegate runs its handlers in subscription order on the calling
                // thread. An exception from one handler stops the rest and propagates back to the
                // reactor side.
                m_pCheckingOutEvent(this, e);
            }
        }

        internal void FireCheckedOut(LongTransactionEventArgs e)
        {
            if (m_pCheckedOutEvent != null)
            {
                // With no CheckedOut handler, the notification is dropped here.
                m_pCheckedOutEvent(this, e);
            }
        }

        internal void FireCheckingIn(LongTransactionEventArgs e)
        {
            if (m_pCheckingInEvent != null)
            {
                m_pCheckingInEvent(this, e);
            }
        }

        internal void FireCheckedIn(LongTransactionEventArgs e)
        {
            if (m_pCheckedInEvent != null)
            {
                m_pCheckedInEvent(this, e);
            }
        }

        internal void FireAborted(LongTransactionEventArgs e)
        {
            if (m_pAbortedEvent != null)
            {
                m_pAbortedEvent(this, e);
            }
        }

        private unsafe void reactorAddRef(int flag)
        {
            // The reactor is built lazily, so a manager with no subscribers never allocates one.
            if (null == m_reactor)
            {
                // Raw memory sized for the reactor struct comes from NativeMethods.@new.
                // Initialize then sets it up with this wrapper, which is how the Fire methods are
                // reached, and its return value is kept as m_reactor.
                CLongTransactionReactorImpl* pReactorImpl = (CLongTransactionReactorImpl*)NativeMethods.@new((ulong)sizeof(CLongTransactionReactorImpl));
                m_reactor = pReactorImpl->Initialize(this);
            }
            // Runs for every first subscription, whether or not the reactor was just created.
            m_reactor->addFlag(flag);
        }

        private unsafe void reactorRelease(int flag)
        {
            if (null != m_reactor)
            {
                // Only the event's bit is cleared. m_reactor stays set, so a later first
                // subscription reuses the same reactor and just adds its bit back.
                m_reactor->removeFlag(flag);
            }
        }
    }
}
