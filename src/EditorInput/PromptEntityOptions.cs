using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for picking one entity.
    /// </summary>
    public sealed class PromptEntityOptions : PromptOptions
    {
        #region private member variables
        private bool mbAllowNone;
        private bool mbAllowObjectOnLockedLayer;
        private string mRejectMessage;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Type, bool>> mAllowedClasses = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Type, bool>>();
        #endregion

        #region signatures
        public PromptEntityOptions(string message)
            : base(message)
        {
        }

        public PromptEntityOptions(string messageAndKeywords, string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
        }
        #endregion

        #region public member features
        public bool AllowNone
        {
            get { return mbAllowNone; }
            set { mbAllowNone = value; }
        }

        /// <summary>
        /// Whether an entity on a locked layer may be picked; by default it is refused.
        /// </summary>
        public bool AllowObjectOnLockedLayer
        {
            get { return mbAllowObjectOnLockedLayer; }
            set { mbAllowObjectOnLockedLayer = value; }
        }

        /// <summary>
        /// The message shown when the entity picked is of no allowed class; it must be set before
        /// classes are allowed.
        /// </summary>
        public void SetRejectMessage(string message)
        {
            mRejectMessage = message;
        }

        /// <summary>
        /// Once a class is allowed, only entities of the allowed classes are taken: of the class
        /// itself with exactMatch, else of it or a class derived from it.
        /// </summary>
        public void AddAllowedClass(System.Type type, bool exactMatch)
        {
            if (type == null)
            {
                throw new System.ArgumentNullException("type");
            }
            if (mRejectMessage == null)
            {
                throw new System.InvalidOperationException("SetRejectMessage must be called before AddAllowedClass");
            }
            RemoveAllowedClass(type);
            mAllowedClasses.Add(new System.Collections.Generic.KeyValuePair<System.Type, bool>(type, exactMatch));
        }

        public void RemoveAllowedClass(System.Type type)
        {
            mAllowedClasses.RemoveAll(c => c.Key == type);
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// Asks again while the entity picked is of no allowed class (showing the reject message)
        /// or, unless allowed, on a locked layer.
        /// </summary>
        internal override PromptResult DoIt()
        {
            while (true)
            {
                Module1.zcedInitGet(GetNoNullFlag(mbAllowNone), Keywords.ToNativeList());
                ObjectId id;
                Point3d pickedPoint;
                int status = Module1.zcedEntSel(GetDisplayMessage(), out id, out pickedPoint);
                if (status == (int)PromptStatus.OK)
                {
                    if (!IsAllowedClass(id))
                    {
                        Module1.zcutPrintf(mRejectMessage);
                        continue;
                    }
                    if (!mbAllowObjectOnLockedLayer && IsOnLockedLayer(id))
                    {
                        Module1.zcutPrintf("\nThe object is on a locked layer.");
                        continue;
                    }
                }
                return Complete(status, new PromptEntityResult(PromptStatus.OK, id, pickedPoint));
            }
        }

        private bool IsAllowedClass(ObjectId id)
        {
            if (mAllowedClasses.Count == 0)
            {
                return true;
            }
            Runtime.RXClass objectClass = id.ObjectClass;
            foreach (System.Collections.Generic.KeyValuePair<System.Type, bool> allowed in mAllowedClasses)
            {
                Runtime.RXClass allowedClass = Runtime.RXObject.GetClass(allowed.Key);
                if (allowed.Value ? objectClass == allowedClass : objectClass.IsDerivedFrom(allowedClass))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsOnLockedLayer(ObjectId id)
        {
            using (Transaction transaction = id.Database.TransactionManager.StartTransaction())
            {
                Entity entity = (Entity)transaction.GetObject(id, OpenMode.ForRead);
                LayerTableRecord layer = (LayerTableRecord)transaction.GetObject(entity.LayerId, OpenMode.ForRead);
                bool locked = layer.IsLocked;
                transaction.Commit();
                return locked;
            }
        }
        #endregion
    }
}
