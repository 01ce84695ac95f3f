// Stand-in for the host CAD's view of a drawing's entities at the command line: the entities of a
// document's current space (model space), found by handle or picked at a point, and their DXF
// data, which selection filters test. A point picks what lies within the aperture of it (PICKBOX
// pixels of the drawing window), nearest first; entities that are invisible or on a layer that is
// off or frozen cannot be picked. Inside a block reference the pick finds the entity of the block
// (or the attribute) under the point.
using System;
using System.Collections.Generic;
using System.Globalization;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

/// <summary>
/// What a point picks: the entity of the current space, and the entity under the point inside it
/// with the block references that contain that one (innermost first) and their transform.
/// </summary>
internal sealed class HostPick
{
    public Entity TopLevel;
    public Entity Innermost;
    public ObjectId[] Containers = new ObjectId[0];
    public Matrix3d Transform = Matrix3d.Identity;
    public double Distance;
}

internal static class HostEntities
{
    private const int MaximumNesting = 32;

    public static Database DatabaseOf(HostDocument document)
    {
        return document == null ? null : document.Database;
    }

    /// <summary>
    /// The entities of the document's current space that are not erased, in the order they were
    /// added.
    /// </summary>
    public static List<Entity> Of(HostDocument document)
    {
        Database db = DatabaseOf(document);
        BlockTableRecord space = db == null ? null : db.ModelSpace;
        return space == null ? new List<Entity>() : new List<Entity>(space.Entities());
    }

    /// <summary>
    /// The entity with the handle, typed in hexadecimal as the CAD shows it, anywhere in the
    /// document's database; null when there is none or it is erased.
    /// </summary>
    public static Entity FindByHandle(HostDocument document, string handle)
    {
        long value;
        Database db = DatabaseOf(document);
        ObjectId id;
        if (db == null || !long.TryParse(handle, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value) || !db.TryGetObjectId(new Handle(value), out id))
        {
            return null;
        }
        Entity entity = Database.ObjectFromId(id) as Entity;
        return entity == null || entity.IsEffectivelyErased ? null : entity;
    }

    public static Entity FromId(ObjectId id)
    {
        Entity entity = Database.ObjectFromId(id) as Entity;
        return entity == null || entity.Database == null ? null : entity;
    }

    /// <summary>
    /// The entity of the current space that holds the entity: itself, or the block reference of
    /// an attribute; null for an entity of a block definition or of paper space.
    /// </summary>
    public static Entity TopLevel(Entity entity)
    {
        if (entity is AttributeReference)
        {
            entity = Database.ObjectFromId(entity.OwnerId) as Entity;
        }
        return entity != null && entity.Database != null && entity.OwnerId == entity.Database.CurrentSpaceId ? entity : null;
    }

    /// <summary>
    /// Visible and on a layer that is neither off nor frozen.
    /// </summary>
    public static bool IsPickable(Entity entity)
    {
        if (!entity.Visible)
        {
            return false;
        }
        LayerTableRecord layer = entity.Database == null ? null : entity.Database.FindLayer(entity.Layer);
        return layer == null || (!layer.IsOff && !layer.IsFrozen);
    }

    public static bool IsOnLockedLayer(Entity entity)
    {
        LayerTableRecord layer = entity.Database == null ? null : entity.Database.FindLayer(entity.Layer);
        return layer != null && layer.IsLocked;
    }

    /// <summary>
    /// The aperture in drawing units: PICKBOX pixels at the drawing window's scale.
    /// </summary>
    public static double Aperture
    {
        get
        {
            object pickbox;
            double pixels = HostSystemVariables.TryGet("PICKBOX", out pickbox) && pickbox is IConvertible ? Convert.ToDouble(pickbox, CultureInfo.InvariantCulture) : 3.0;
            return pixels * HostViewport.ViewHeight / HostViewport.Height;
        }
    }

    public static List<HostCurve> Curves(Entity entity)
    {
        List<HostCurve> curves = new List<HostCurve>();
        entity.GetCurves(curves, Matrix3d.Identity);
        return curves;
    }

    public static TypedValue[] DxfValues(Entity entity)
    {
        List<TypedValue> values = new List<TypedValue>();
        entity.AddDxfValues(values);
        values.Add(new TypedValue(67, (short)(entity.OwnerId == entity.Database.CurrentSpaceId ? 0 : 1)));
        values.Add(new TypedValue(410, entity.OwnerId == entity.Database.CurrentSpaceId ? "Model" : "Layout1"));
        return values.ToArray();
    }

    /// <summary>
    /// What the point picks among the pickable entities of the current space, nearest first;
    /// entities at the same distance, the one added last first.
    /// </summary>
    public static List<HostPick> Pick(HostDocument document, Point3d point)
    {
        double aperture = Aperture;
        List<HostPick> picks = new List<HostPick>();
        List<Entity> entities = Of(document);
        for (int i = entities.Count - 1; i >= 0; i--)
        {
            Entity entity = entities[i];
            if (!IsPickable(entity))
            {
                continue;
            }
            HostPick pick = PickIn(entity, point, Matrix3d.Identity, new List<ObjectId>(), 0);
            if (pick != null && pick.Distance <= aperture)
            {
                pick.TopLevel = entity;
                picks.Add(pick);
            }
        }
        List<HostPick> sorted = new List<HostPick>();
        foreach (HostPick pick in picks)
        {
            int index = sorted.FindIndex(p => p.Distance > pick.Distance);
            sorted.Insert(index < 0 ? sorted.Count : index, pick);
        }
        return sorted;
    }

    /// <summary>
    /// The nearest part of the entity to the point; containers holds the references around the
    /// entity (outermost first) and transform theirs.
    /// </summary>
    private static HostPick PickIn(Entity entity, Point3d point, Matrix3d transform, List<ObjectId> containers, int depth)
    {
        BlockReference reference = entity as BlockReference;
        if (reference == null)
        {
            List<HostCurve> curves = new List<HostCurve>();
            entity.GetCurves(curves, transform);
            if (curves.Count == 0)
            {
                return null;
            }
            double distance = double.MaxValue;
            foreach (HostCurve curve in curves)
            {
                distance = Math.Min(distance, curve.DistanceTo(point));
            }
            ObjectId[] inner = containers.ToArray();
            Array.Reverse(inner);
            return new HostPick { Innermost = entity, Containers = inner, Transform = transform, Distance = distance };
        }
        HostPick best = null;
        foreach (AttributeReference attribute in reference.Attributes())
        {
            if (attribute.Visible && !attribute.Invisible)
            {
                best = Nearer(best, PickIn(attribute, point, transform, containers, depth + 1));
            }
        }
        BlockTableRecord block = Database.ObjectFromId(reference.BlockTableRecord) as BlockTableRecord;
        if (block != null && depth < MaximumNesting)
        {
            containers.Add(reference.ObjectId);
            Matrix3d inner = transform * reference.BlockTransform;
            foreach (Entity member in block.Entities())
            {
                if (!(member is AttributeDefinition) && member.Visible)
                {
                    best = Nearer(best, PickIn(member, point, inner, containers, depth + 1));
                }
            }
            containers.RemoveAt(containers.Count - 1);
        }
        return best;
    }

    private static HostPick Nearer(HostPick a, HostPick b)
    {
        return b != null && (a == null || b.Distance < a.Distance) ? b : a;
    }
}
