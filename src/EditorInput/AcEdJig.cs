using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Managed face of a native jig. Each subclass supplies its own native object through
    /// CreateImpJig, and the pointer is only read here, never released.
    /// </summary>
    [Wrapper("ZcEdJig")]
    public abstract class Jig
    {
        unsafe ZcEdJig* m_pJigImp;
        JigPrompts m_pJigPrompts;

        unsafe internal ZcEdJig * GetImpObj()
        {
            return m_pJigImp;
        }

        private protected unsafe Jig()
        {
            m_pJigImp = null;
            m_pJigPrompts = null;
        }

        /// <summary>
        /// Created on first access and then reused, so every caller gets the same JigPrompts
        /// instance bound to this jig.
        /// </summary>
        internal JigPrompts Prompts
        {
            get
            {
                if (m_pJigPrompts == null)
                {
                    m_pJigPrompts = new JigPrompts(this);
                }
                return m_pJigPrompts;
            }
        }


        abstract unsafe private protected ZcMgJig* CreateImpJig();

        unsafe protected internal abstract SamplerStatus Sampler(JigPrompts prompts);

        /// <summary>
        /// The default of null means the jig offers no dynamic dimensions. Override it to supply
        /// them for the given dimension scale.
        /// </summary>
        virtual protected internal DynamicDimensionDataCollection GetDynamicDimensionData(double dimScale)
        {
            return null;
        }

        /// <summary>
        /// The default ignores the change. Override it only in jigs that return dynamic dimension
        /// data.
        /// </summary>
        virtual protected internal void OnDimensionValueChanged(DynamicDimensionChangedEventArgs e)
        {
            return;
        }
    }

    public abstract class DrawJig : Jig
    {
        protected internal DrawJig() : base()
        {
        }

        virtual protected internal void ViewportDraw(ViewportDraw draw) { }

        abstract protected internal bool WorldDraw(WorldDraw draw);
    }

    public abstract class EntityJig : Jig
    {
        // constructors.......
        protected internal EntityJig(Entity entity)
        {
            this.mEnt = entity;
        }

        abstract protected internal bool Update();

        protected internal Entity Entity
        {
            get { return mEnt; }
        }

        // members variables
        Entity mEnt;
    }

}
