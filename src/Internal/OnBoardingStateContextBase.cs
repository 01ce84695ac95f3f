/*
 * Routes onboarding state queries and updates through static delegate fields that host code
 * assigns. Each static helper calls its delegate when one is set, and otherwise returns a fixed
 * fallback or does nothing. The getters fall back to null, 0 and false, and outputMessage falls
 * back to MessageResultEnum.kNone, so an unset handler gives the same result as a handler
 * returning those values. Only explicit disposal reaches the private _Dispose step.
 */
using System;

namespace EvnoTec.ZaldeLix.Internal
{
    public abstract class OnBoardingStateContextBase : IDisposable
    {
        /// <summary>
        /// These are public static fields, so any code may assign or clear them at any time, and
        /// every caller sees the change.
        /// </summary>
        public static getBlockSyncFolderFromServerHandler blockSyncFolderFromServerGetter;
        public static getConsentStatusHandler consentStatusGetter;
        public static setConsentStatusHandler consentStatusSetter;
        public static setOnBoardingCompletedHandler onboardingCompletedSetter;
        public static getOnBoardingCompletedHandler onboardingCompletedGetter;
        public static getValueAsStringHandler blockSyncFolderGetter;
        public static setValueAsStringHandler blockSyncFolderSetter;
        public static outputMessageHandler messagePrinter;

        private void _Dispose()
        {
        }

        /// <summary>
        /// The finalizer passes false, which skips _Dispose; Dispose() passes true and then
        /// suppresses finalization, so this is not called a second time.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Dispose();
            }
        }

        /// <summary>
        /// Every static callback starts out null, once; creating an instance leaves the handlers
        /// already assigned in place.
        /// </summary>
        static OnBoardingStateContextBase() // Constructor
        {
            blockSyncFolderFromServerGetter = null;
            consentStatusGetter = null;
            consentStatusSetter = null;
            onboardingCompletedSetter = null;
            onboardingCompletedGetter = null;
            blockSyncFolderGetter = null;
            blockSyncFolderSetter = null;
            messagePrinter = null;
        }

        public static string getBlockSyncFolder()
        {
            // Null means either that no getter is assigned or that the getter itself returned
            // null.
            if (blockSyncFolderGetter != null)
            {
                return blockSyncFolderGetter();
            }
            return null;
        }

        /// <summary>
        /// timeout is passed to the handler unchanged; with no handler the result is 0 whatever the
        /// timeout.
        /// </summary>
        public static int getConsentStatus(int timeout)
        {
            if (null != consentStatusGetter)
            {
                return consentStatusGetter(timeout);
            }
            return 0;
        }
        public static bool getOnBoardingCompleted()
        {
            // With no handler this returns false, so an unassigned getter reads as not completed.
            if (null == onboardingCompletedGetter)
            {
                return false;
            }
            return onboardingCompletedGetter();
        }

        public void lockStateTransition()
        {
        }

        public static MessageResultEnum outputMessage(string title, string mgs, MessageIconEnum icon, MessageButtonEnum btn)
        {
            // Without a printer nothing is shown and kNone is returned, so the caller gets neither
            // an accept nor a decline result.
            if (null != messagePrinter)
                return messagePrinter(title, mgs, icon, btn);
            return MessageResultEnum.kNone;
        }

        /// <summary>
        /// This is ignored when no setter is assigned, and the getter is a separate delegate, so a
        /// later getBlockSyncFolder need not return val.
        /// </summary>
        public static void setBlockSyncFolder(string val)
        {
            if (null != blockSyncFolderSetter)
            {
                blockSyncFolderSetter(val);
            }
        }

        /// <summary>
        /// Ignored when no setter is assigned; getConsentStatus reads through its own delegate and
        /// may still return 0.
        /// </summary>
        public static void setConsentStatus(int status)
        {
            if (null != consentStatusSetter)
            {
                consentStatusSetter(status);
            }
        }

        public static void setOnBoardingCompleted()
        {
            if (null != onboardingCompletedSetter)
                onboardingCompletedSetter();
        }

        public void unlockStateTransition()
        {
        }

        ~OnBoardingStateContextBase()
        { Dispose(false); }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    };
}
