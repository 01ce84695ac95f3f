// Stand-ins for the C++ standard library's types (std::list, std::vector, their nodes, iterators and
// allocators) that the native-side functions in src/Module1*.cs name: used only as pointers, opaque;
// a list converts to the lock it is guarded by (_Lockit).
namespace std
{
    internal struct _General_ptr_iterator_tag { }
    internal struct _Not_a_node_tag { }
    internal struct _Unused_parameter { }
    internal struct dm { }
    internal struct dp { }
    internal struct dr { internal struct _Bxty { } }
    internal struct ef { }
    internal struct ly { }
    internal struct ma { }
    internal struct mc { }
    internal struct md { }
    internal struct me { }
    internal struct mf { }
    internal struct mh { public static explicit operator mj(mh list) { return default(mj); } }
    internal struct mj { }
    internal struct mk { }
    internal struct ml { }
    internal struct mm { }
    internal struct mo { }
    internal struct mt { }
    internal struct mu { }
    internal struct my { }
    internal struct mz { }
    internal struct na { }
    internal struct nb { }
    internal struct nc { }
    internal struct ne { }
    internal struct oa { }
    internal struct ob { }
    internal struct oc { }
    internal struct od { }
    internal struct oe { }
    internal struct qo { }
    internal struct qp { }
    internal struct qr { }
    internal struct qs { }
    internal struct qw { }
    internal struct qz { }
    internal struct ra { }
    internal struct rd { }
    internal struct re { }
    internal struct rf { }
    internal struct rg { }
    internal struct rx { }
    internal struct sa { }
    internal struct sb { }
    internal struct sc { }
    internal struct sd { }
    internal struct se { }
    internal struct sk { }
    internal struct sl { }
    internal struct sm { }
    internal struct sn { }
    internal struct ts { }
    internal struct tt { }
    internal struct tu { }
    internal struct tv { }
    internal struct tw { }
    internal struct tx { }
    internal struct ud { }
    internal struct ue { }
    internal struct uf { }
    internal struct ug { }
    internal struct uh { public static implicit operator uj(uh list) { return default(uj); } }
    internal struct ui { public static implicit operator uk(ui list) { return default(uk); } }
    internal struct uj { }
    internal struct uk { }
    internal struct uo { }
    internal struct up { }
    internal struct ur { }
    internal struct ut { }
    internal struct uv { }
    internal struct uw { }
    internal struct ux { }
    internal struct va { }
    internal struct vc { }
    internal struct ve { }
    internal struct vf { }
    internal struct vg { }
    internal struct vh { }
    internal struct vi { }
    internal struct vj { }
    internal struct vk { }
    internal struct vl { }
    internal struct vm { }
    internal struct vu { }
    internal struct vv { }
    internal struct vy { }
    internal struct wb { }
    internal struct wc { }
    internal struct wf { }
    internal struct wg { }
    internal struct wj { }
    internal struct wk { }
    internal struct wl { }
    internal struct wm { }
    internal struct wn { }
    internal struct wq { }
}
