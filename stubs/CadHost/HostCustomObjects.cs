// Stand-in for the CAD program's runtime classes of plug-in objects: registers the plug-ins' CadDbObjectBase /
// CadDbEntityBase subclasses, creates them with the gate's context and a controller whose state is an in-memory
// database object, and calls their hooks where the CAD does (erase, layer, extents, grips, snap points, filing).
using System.Reflection;
using System.Runtime.CompilerServices;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostCustomObjects : ICadDbObjectInheritorRegister
{
    /// <summary>The plug-in instance of each custom object's in-memory state.</summary>
    private static readonly ConditionalWeakTable<HostObject, object> Instances = new();

    private readonly CadHostApplication _host;
    private readonly CadObjectDescriptorKeeper _descriptors = new();
    private readonly List<HostCustomClass> _classes = new();

    internal HostCustomObjects(CadHostApplication host)
    {
        _host = host;
        Current = this;
        HostCustomCommands.Add();
    }

    /// <summary>The custom classes of the host that runs now.</summary>
    internal static HostCustomObjects Current { get; private set; }

    public CadObjectDescriptor AddCadDbEntityInheritor<T>(string dwgClassName = null) where T : CadDbEntityBase =>
        Add(typeof(T), dwgClassName, typeof(CadDbEntityBase.ICadContext));

    public CadObjectDescriptor AddCadDbObjectInheritor<T>(string dwgClassName = null) where T : CadDbObjectBase =>
        Add(typeof(T), dwgClassName, typeof(CadDbObjectBase.ICadContext));

    private CadObjectDescriptor Add(Type type, string dwgClassName, Type context)
    {
        var constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, [context]);
        if (type.IsAbstract || constructor == null)
            throw new ArgumentException($"{type} is not a class the CAD can create: it needs a constructor taking {context.DeclaringType?.Name}.ICadContext", nameof(type));

        var name = dwgClassName ?? type.Name;
        if (_classes.Any(c => c.DwgClassName == name && c.Type != type))
            throw new ArgumentException($"The CAD already has a class named {name}", nameof(dwgClassName));

        var descriptor = new CadObjectDescriptor(_classes.Count + 1);
        _descriptors.Add(type, descriptor);
        _classes.Add(new HostCustomClass(type, name, descriptor, constructor));
        return descriptor;
    }

    internal string DxfName(CadObjectDescriptor descriptor) => _classes.Single(c => c.Descriptor == descriptor).DwgClassName.ToUpperInvariant();

    /// <summary>Creates a registered class with its context, and gives it a controller.</summary>
    internal object Create(Type type)
    {
        ThrowIf.Argument.IsNull(type);
        var found = _classes.FirstOrDefault(c => c.Type == type)
                    ?? throw new ArgumentException($"{type} is not registered with CadDbObjectInheritorRegister", nameof(type));
        return Create(found);
    }

    private object Create(HostCustomClass type)
    {
        var entity = typeof(CadDbEntityBase).IsAssignableFrom(type.Type);
        object context = entity
            ? new CadDbEntityBase.CadContext(_host.DeserializationReactors, _host.MTextCreator, _host.Provider.CadEnvironment.OpenCadObjectService,
                _host.Provider.CadEnvironment.DocManager, _host.Provider.CadEnvironment.Mc3DPartsManipulator,
                _host.Provider.CadEnvironment.CadDatabaseProvider, _host.Provider.CadEnvironment.McFlattenService)
            : new CadDbObjectBase.CadContext(_host.DeserializationReactors);
        object created;
        try
        {
            created = type.Constructor.Invoke([context]);
        }
        catch (TargetInvocationException e) when (e.InnerException != null)
        {
            throw e.InnerException;
        }

        var state = HostObject.Create(entity ? typeof(ICustomDbEntity) : typeof(ICustomDbObject));
        var controller = new HostCustomController(state, created, type);
        if (created is CadDbEntityBase custom)
        {
            state.Values["Layer"] = "0";
            state.Values["Color"] = new Color(0, 0, 0, ColorMode.ByLayer);
            state.Values["Transparency"] = Transparency.ByLayer();
            state.Values["LineWeight"] = new LineWeight(LineWeightValue.LineWeight000, LineWeightMode.ByLayer);
            custom.DbEntityController = controller;
        }
        else
        {
            ((CadDbObjectBase)created).DbObjectController = controller;
        }

        Instances.Add(state, created);
        return created;
    }

    /// <summary>Creates a registered class by its DWG class name, as the CAD does when it reads a drawing.</summary>
    internal object Create(string dwgClassName) =>
        Create(_classes.FirstOrDefault(c => c.DwgClassName == dwgClassName)
               ?? throw new InvalidDataException($"The drawing holds an object of class {dwgClassName}, which no plug-in registered"));

    /// <summary>Whether an object is a plug-in's object of the class a descriptor of this register stands for, or of a class derived from it.</summary>
    internal bool IsOf(HostObject item, CadObjectDescriptor descriptor) =>
        _classes.FirstOrDefault(c => c.Descriptor == descriptor) is { } found && found.Type.IsInstanceOfType(InstanceOf(item));

    /// <summary>What a gate call gets for an in-memory object: the plug-in's instance for a custom object.</summary>
    internal static object InstanceOf(HostObject item) => Instances.TryGetValue(item, out var custom) ? custom : item;

    /// <summary>The in-memory object of what the gate hands the CAD (a custom object's state).</summary>
    internal static HostObject StateOf(object item) => item switch
    {
        CadDbEntityBase entity => ControllerOf(entity).State,
        CadDbObjectBase custom => ControllerOf(custom).State,
        _ => (HostObject)item,
    };

    internal static HostCustomController ControllerOf(object custom) => custom switch
    {
        CadDbEntityBase entity => (HostCustomController)entity.DbEntityController,
        CadDbObjectBase item => (HostCustomController)item.DbObjectController,
        _ => null,
    };
}

/// <summary>A plug-in class as the CAD registered it.</summary>
internal sealed record HostCustomClass(Type Type, string DwgClassName, CadObjectDescriptor Descriptor, ConstructorInfo Constructor);

/// <summary>
/// The controller the CAD gives a custom object: ids, open state and erase state live in the object's in-memory
/// state like those of the CAD's own objects; what only the plug-in knows is asked from its hooks.
/// </summary>
internal sealed class HostCustomController(HostObject state, object custom, HostCustomClass type) : IDbEntityController
{
    internal HostObject State { get; } = state;

    internal object Custom { get; } = custom;

    internal HostCustomClass Type { get; } = type;

    private CadDbEntityBase Entity => Custom as CadDbEntityBase ?? throw new NotSupportedException($"{Type.DwgClassName} is not an entity");

    private static NotSupportedException NotServed([CallerMemberName] string name = null) =>
        new($"The stand-in CAD does not serve {name} of custom objects");

    public ObjectId ObjectId => State.Id;

    public bool IsOpen => State.OpenCount > 0;

    public int OpenCount => State.OpenCount;

    public CadDatabaseCookie GetDatabase() =>
        new((State.Database ?? throw new InvalidOperationException($"{Type.DwgClassName} is not in a database")).Proxy);

    public void WasOpened() => State.OpenCount++;

    public void Close()
    {
        if (State.OpenCount == 0)
            throw new InvalidOperationException($"{Type.DwgClassName} {State.Id} is not open");
        State.OpenCount--;
    }

    public ObjectId OwnerId() => State.Owner;

    public void AssertReadEnabled()
    {
        if (!IsReadEnabled())
            throw new InvalidOperationException($"{Type.DwgClassName} {State.Id} is not open for read");
    }

    public void AssertWriteEnabled(bool autoUndo = true, bool recordModified = true)
    {
        if (!IsWriteEnabled())
            throw new InvalidOperationException($"{Type.DwgClassName} {State.Id} is not open for write");
    }

    /// <summary>The CAD erases the object and lets the plug-in know through SubErase.</summary>
    public void Erase(bool erasing)
    {
        State.ThrowIfNotWritable();
        if (Custom is CadDbEntityBase entity)
            entity.SubEraseInternal(erasing);
        else
            ((CadDbObjectBase)Custom).SubEraseInternal(erasing);
        State.Erased = erasing;
    }

    public bool IsErased() => State.Erased;

    public bool TryDisableUndoRecording(bool disable) =>
        (State.Database ?? throw new InvalidOperationException($"{Type.DwgClassName} is not in a database")).Proxy.TryDisableUndoRecording(disable);

    public bool IsAProxy() => false;

    public DbHandle Handle() => new(State.Handle);

    public ObjectId ExtensionDictionary() => State.Get<ObjectId>("ExtensionDictionary");

    public bool IsEraseStatusToggled() => throw NotServed();

    public bool IsReadEnabled() => State.OpenCount > 0;

    public bool IsWriteEnabled() => State.OpenCount > 0 && State.Mode == OpenMode.ForWrite;

    public bool IsNotifyEnabled() => throw NotServed();

    public bool IsModified() => throw NotServed();

    public bool IsModifiedXData() => throw NotServed();

    public bool IsModifiedGraphics() => State.Get<bool>("GraphicsModified");

    public bool IsNewObject() => throw NotServed();

    public bool IsNotifying() => throw NotServed();

    public bool IsUndoing() => throw NotServed();

    public bool IsCanceling() => throw NotServed();

    public bool IsReallyClosing() => throw NotServed();

    public bool IsTransactionResident() => throw NotServed();

    public void AssertNotifyEnabled() => throw NotServed();

    public bool HasPersistentReactor(ObjectId objId) => throw NotServed();

    public IDbObjectReactor[] Reactors() => throw NotServed();

    public bool IsAcDbObjectIdsInFlux() => throw NotServed();

    public void SetOwnerId(ObjectId objId) => State.Owner = objId;

    public void CreateExtensionDictionary() => throw NotServed();

    public void ReleaseExtensionDictionary() => throw NotServed();

    public void UpgradeOpen() => State.Mode = OpenMode.ForWrite;

    public void DowngradeOpen() => State.Mode = OpenMode.ForRead;

    public void HandOverTo(ICadDbObject newObject, bool keepXData = true, bool keepExtDict = true) => throw NotServed();

    public void SwapIdWith(ObjectId otherId, bool swapXData = false, bool swapExtDict = false) => throw NotServed();

    public IDbFiler UndoFiler() => throw NotServed();

    public void SetOdDbObjectIdsInFlux() => throw NotServed();

    public bool HasSaveVersionOverride() => throw NotServed();

    public void SetHasSaveVersionOverride(bool bSetIt) => throw NotServed();

    public bool IsPersistent => !State.Id.IsNull;

    public DrawableType DrawableType => DrawableType.Geometry;

    public IGsNode GsNode
    {
        get => throw NotServed();
        set => throw NotServed();
    }

    /// <summary>The CAD asks the drawable's attributes from the plug-in's SubSetAttributes.</summary>
    public int SetAttributes(IGiDrawableTraits traits) => (int)Entity.SubSetAttributesInternal();

    public ushort ViewportDrawLogicalFlags(IGiViewportDraw viewportDraw) => throw NotServed();

    INativeObjectWrapper INativeObjectHolder.NativeObject => throw NotServed("NativeObject");

    public ObjectId BlockId() => State.Owner;

    public DbExtents GetGeomExtents() =>
        Entity.SubGetGeomExtentsInternal() ?? throw new InvalidOperationException($"{Type.DwgClassName} {State.Id} has no extents");

    public CadPoint3D[] GetGripPoints() => Entity.SubGetGripPointsInternal();

    public CadPoint3D[] GetOsnapPoints(OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform) =>
        Entity.SubGetOsnapPointsInternal(osnapMode, gsSelectionMark, pickPoint, lastPoint, viewXform);

    public void MoveGripPointsAt(int[] indices, CadVector3D offset)
    {
        ThrowIf.Argument.IsNull(indices);
        State.ThrowIfNotWritable();
        Entity.SubMoveGripPointsAtInternal(indices, offset);
    }

    public void RecordGraphicsModified(bool graphicsModified = true) => State.Values["GraphicsModified"] = graphicsModified;

    public Color Color() => State.Get<Color>("Color");

    public void SetColor(Color color) => Set("Color", color);

    public void SetTransparency(Transparency transparency) => Set("Transparency", transparency);

    public ObjectId LayerId() => State.Database == null ? ObjectId.Null : LayerTable(State.Database).Names.GetValueOrDefault(Layer());

    public string Layer() => State.Get<string>("Layer");

    public void SetLayer(ObjectId layerId, bool doSubEntities = true, bool allowHiddenLayer = false)
    {
        if (!HostDatabase.TryFind(layerId, out var layer) || layer.Kind != typeof(IDbLayerTableRecord))
            throw new ArgumentException($"{layerId} is not a layer", nameof(layerId));
        SetLayer(layer.Get<string>("Name"), doSubEntities, allowHiddenLayer);
    }

    /// <summary>The CAD sets the layer and lets the plug-in know through OnSetLayer.</summary>
    public void SetLayer(string layerName, bool doSubEntities = true, bool allowHiddenLayer = false)
    {
        ThrowIf.Argument.IsNull(layerName);
        if (State.Database != null && !LayerTable(State.Database).Names.ContainsKey(layerName))
            throw new ArgumentException($"The drawing has no layer {layerName}", nameof(layerName));
        Set("Layer", layerName);
        Entity.OnSetLayerInternal(layerName, doSubEntities, allowHiddenLayer);
    }

    private static HostObject LayerTable(HostDatabase database) => HostDatabase.Find(database.Proxy.GetLayerTableId());

    public LineWeight LineWeight() => State.Get<LineWeight>("LineWeight");

    public void SetLineWeight(LineWeight lineWeight, bool doSubEntities = true) => Set("LineWeight", lineWeight);

    public Transparency Transparency() => State.Get<Transparency>("Transparency");

    private void Set(string name, object value)
    {
        State.ThrowIfNotWritable();
        State.Values[name] = value;
    }

    public string PlotStyleName() => throw NotServed();

    public PlotStyleNameType GetPlotStyleNameId(ObjectId id) => throw NotServed();

    public void SetPlotStyleName(string newName, bool doSubentities = true) => throw NotServed();

    public void SetPlotStyleName(PlotStyleNameType type, ObjectId newId, bool doSubentities = true) => throw NotServed();

    public string LineType() => throw NotServed();

    public ObjectId LineTypeId() => throw NotServed();

    public void SetLineType(string newVal, bool doSubentities = true) => throw NotServed();

    public void SetLineType(ObjectId newVal, bool doSubentities = true) => throw NotServed();

    public string Material() => throw NotServed();

    public ObjectId MaterialId() => throw NotServed();

    public void SetMaterial(string newVal, bool doSubentities = true) => throw NotServed();

    public void SetMaterial(ObjectId newVal, bool doSubentities = true) => throw NotServed();

    public void SetVisualStyle(ObjectId visualStyleId, VisualStyleType vsType = VisualStyleType.Full, bool doSubentities = true) => throw NotServed();

    public ObjectId VisualStyleId(VisualStyleType vsType = VisualStyleType.Full) => throw NotServed();

    public IGiMapper GetMaterialMapper() => throw NotServed();

    public void SetMaterialMapper(IGiMapper mapper, bool doSubentities = true) => throw NotServed();

    public double LineTypeScale() => throw NotServed();

    public void SetLineTypeScale(double newValue, bool doSubentities = true) => throw NotServed();

    public Visibility Visibility() => throw NotServed();

    public void SetVisibility(Visibility newVal, bool doSubentities = true) => throw NotServed();

    public CollisionType CollisionType() => throw NotServed();

    public bool CastShadows() => throw NotServed();

    public void SetCastShadows(bool newVal) => throw NotServed();

    public bool ReceiveShadows() => throw NotServed();

    public void SetReceiveShadows(bool newVal) => throw NotServed();

    public void SetPropertiesFrom(ICadDbEntity entity, bool doSubentities = true) => throw NotServed();

    public bool IsPlanar() => throw NotServed();

    public void GetPlane(CadPlane plane, Planarity planarity) => throw NotServed();

    public void SetDatabaseDefaults() => throw NotServed();

    public void SetDatabaseDefaults(CadDatabaseCookie database) => throw NotServed();
}
