using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Managed face of a native jig. Each subclass supplies its own native object through
    /// CreateImpJig, made on first use; the pointer is never released.
    /// </summary>
    [Wrapper("ZcEdJig")]
    public abstract class Jig
    {
        unsafe ZcEdJig* m_pJigImp;
        JigPrompts m_pJigPrompts;

        unsafe internal ZcEdJig * GetImpObj()
        {
            if (m_pJigImp == null)
            {
                m_pJigImp = (ZcEdJig*)CreateImpJig();
            }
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

        /// <summary>
        /// The native draw jig calls back into WorldDraw and ViewportDraw.
        /// </summary>
        unsafe private protected sealed override ZcMgJig* CreateImpJig()
        {
            ZcMgDrawJig* memory = (ZcMgDrawJig*)Module1.@new((ulong)sizeof(ZcMgDrawJig));
            return (ZcMgJig*)Module1.ZcMgDrawJig_Construct(memory, this);
        }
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

        /// <summary>
        /// The native entity jig calls back into Update and draws the entity.
        /// </summary>
        unsafe private protected sealed override ZcMgJig* CreateImpJig()
        {
            ZcMgJigEntity* memory = (ZcMgJigEntity*)Module1.@new((ulong)sizeof(ZcMgJigEntity));
            return (ZcMgJig*)Module1.ZcMgJigEntity_Construct(memory, this);
        }
    }

}
