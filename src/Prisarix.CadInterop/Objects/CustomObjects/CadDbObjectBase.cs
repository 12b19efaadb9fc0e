/*
 * A base class for custom database objects. Its public members hand their work to a controller
 * that is attached after construction through the internal DbObjectController property, and
 * derived classes supply the abstract hooks for DWG and DXF filing, erasing and copying. Each hook
 * is reached through an internal *Internal method. That method runs the hook inside a client-code
 * observation scope and passes any exception to the application's unhandled-exception handler,
 * which either absorbs it or has it rethrown. After a DWG or DXF read succeeds, the object is
 * reported to the deserialization notifier taken from the context in the constructor.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.CadInterop.Services;
using Prisarix.Common.CodeConventions.Attributes;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
	[PublicAPI]
	public abstract partial class CadDbObjectBase : ICustomDbObject, INativeObjectHolder, ICadDbObjectInternal
	{
		/// <summary>
		/// Null until something assigns it through DbObjectController. Until then, every forwarding
		/// member throws.
		/// </summary>
		[CanBeNull]
		private IDbObjectController _dbObjectController;

		/// <summary>
		/// Taken from the context once. It is told about each DWG or DXF read that completes
		/// without an exception.
		/// </summary>
		[NotNull]
		private IDbObjectDeserializationNotifier _deserializationNotifier;

		protected CadDbObjectBase([NotNull] ICadContext context)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));

			// The public ICadContext exposes nothing, so the context is converted to the internal
			// CadContext to reach the notifier it carries.
			var cadContext = context.ThrowIfMismatchContext<CadContext>();
			_deserializationNotifier = cadContext.DeserializationNotifier;
		}

		#region ICadDbObject

		/// <summary>
		/// Explicit implementation, so the native wrapper is reachable only through an
		/// INativeObjectHolder reference.
		/// </summary>
		INativeObjectWrapper INativeObjectHolder.NativeObject => DbObjectController.NativeObject;

		[NotNull]
		internal IDbObjectController DbObjectController
		{
			// Reading before a controller is attached throws a NullReferenceException carrying the
			// field name, rather than failing later inside a forwarded call.
			get => _dbObjectController ?? throw new NullReferenceException(nameof(_dbObjectController));
			set => _dbObjectController = value;
		}

		bool ICadDbObjectInternal.IsOpen => DbObjectController.IsOpen;

		int ICadDbObjectInternal.OpenCount => DbObjectController.OpenCount;

		void ICadDbObjectInternal.WasOpened()
		{
			DbObjectController.WasOpened();
		}

		[Inherited, Documentation(Url = "https://knowledge.autodesk.com/search-result/caas/CloudHelp/cloudhelp/2022/ENU/NETAPI/files/GUID-E5238E71-77C3-4477-8E1E-D44C8C53F6EF-htm.html")]
		public void Close()
		{
			DbObjectController.Close();
		}

		public void Erase(bool erasing = true)
		{
			DbObjectController.Erase(erasing);
		}

		public ObjectId ObjectId => DbObjectController.ObjectId;

		public CadDatabaseCookie GetDatabase()
		{
			return DbObjectController.GetDatabase();
		}

		[Inherited, Documentation(Url = "https://knowledge.autodesk.com/search-result/caas/CloudHelp/cloudhelp/2022/ENU/NETAPI/files/GUID-EE388885-294C-46F3-B278-8735F1DB9291-htm.html")]
		public ObjectId OwnerId()
		{
			return DbObjectController.OwnerId();
		}

		[Inherited, Documentation(Url = "https://knowledge.autodesk.com/search-result/caas/CloudHelp/cloudhelp/2022/ENU/NETAPI/files/GUID-4A5E9328-AAA6-43E2-B57B-AA3125C6C924-htm.html")]
		public bool IsErased()
		{
			return DbObjectController.IsErased();
		}

		public void AssertReadEnabled()
		{
			DbObjectController.AssertReadEnabled();
		}

		public void AssertWriteEnabled(bool autoUndo = true, bool recordModified = true)
		{
			DbObjectController.AssertWriteEnabled(autoUndo, recordModified);
		}

		public UndoRecordingCookie DisableUndoRecording()
		{
			// The cookie is given the controller, not this object, so it works on the same
			// controller as every other member here.
			return new UndoRecordingCookie(DbObjectController);
		}

		public bool IsAProxy()
		{
			return DbObjectController.IsAProxy();
		}

		public DbHandle Handle()
		{
			return DbObjectController.Handle();
		}

		public ObjectId ExtensionDictionary()
		{
			return DbObjectController.ExtensionDictionary();
		}

		public bool IsEraseStatusToggled()
		{
			return DbObjectController.IsEraseStatusToggled();
		}

		public bool IsReadEnabled()
		{
			return DbObjectController.IsReadEnabled();
		}

		public bool IsWriteEnabled()
		{
			return DbObjectController.IsWriteEnabled();
		}

		public bool IsNotifyEnabled()
		{
			return DbObjectController.IsNotifyEnabled();
		}

		public bool IsModified()
		{
			return DbObjectController.IsModified();
		}

		public bool IsModifiedXData()
		{
			return DbObjectController.IsModifiedXData();
		}

		public bool IsModifiedGraphics()
		{
			return DbObjectController.IsModifiedGraphics();
		}

		public bool IsNewObject()
		{
			return DbObjectController.IsNewObject();
		}

		public bool IsNotifying()
		{
			return DbObjectController.IsNotifying();
		}

		public bool IsUndoing()
		{
			return DbObjectController.IsUndoing();
		}

		public bool IsCanceling()
		{
			return DbObjectController.IsCanceling();
		}

		public bool IsReallyClosing()
		{
			return DbObjectController.IsReallyClosing();
		}

		public bool IsTransactionResident()
		{
			return DbObjectController.IsTransactionResident();
		}

		public void AssertNotifyEnabled()
		{
			DbObjectController.AssertNotifyEnabled();
		}

		public bool HasPersistentReactor(ObjectId objId)
		{
			return DbObjectController.HasPersistentReactor(objId);
		}

		public IDbObjectReactor[] Reactors()
		{
			return DbObjectController.Reactors();
		}

		public bool IsAcDbObjectIdsInFlux()
		{
			return DbObjectController.IsAcDbObjectIdsInFlux();
		}

		public void SetOwnerId(ObjectId objId)
		{
			DbObjectController.SetOwnerId(objId);
		}

		public void CreateExtensionDictionary()
		{
			DbObjectController.CreateExtensionDictionary();
		}

		public void ReleaseExtensionDictionary()
		{
			DbObjectController.ReleaseExtensionDictionary();
		}

		public void UpgradeOpen()
		{
			DbObjectController.UpgradeOpen();
		}

		public void DowngradeOpen()
		{
			DbObjectController.DowngradeOpen();
		}

		public void HandOverTo(ICadDbObject newObject, bool keepXData = true, bool keepExtDict = true)
		{
			DbObjectController.HandOverTo(newObject, keepXData, keepExtDict);
		}

		public void SwapIdWith(ObjectId otherId, bool swapXData = false, bool swapExtDict = false)
		{
			DbObjectController.SwapIdWith(otherId, swapXData, swapExtDict);
		}

		public IDbFiler UndoFiler()
		{
			return DbObjectController.UndoFiler();
		}

		public void SetOdDbObjectIdsInFlux()
		{
			DbObjectController.SetOdDbObjectIdsInFlux();
		}

		public bool HasSaveVersionOverride()
		{
			return DbObjectController.HasSaveVersionOverride();
		}

		public void SetHasSaveVersionOverride(bool bSetIt)
		{
			DbObjectController.SetHasSaveVersionOverride(bSetIt);
		}

		public bool IsPersistent => DbObjectController.IsPersistent;

		public DrawableType DrawableType => DbObjectController.DrawableType;

		public IGsNode GsNode
		{
			get => DbObjectController.GsNode;
			set => DbObjectController.GsNode = value;
		}

		public int SetAttributes(IGiDrawableTraits traits)
		{
			return DbObjectController.SetAttributes(traits);
		}

		public ushort ViewportDrawLogicalFlags(IGiViewportDraw viewportDraw)
		{
			return DbObjectController.ViewportDrawLogicalFlags(viewportDraw);
		}

		#endregion

		/// <summary>
		/// Derived classes read their own data from the filer here. DwgInFieldsInternal wraps this
		/// call with the observation scope and the error handling.
		/// </summary>
		protected abstract void DwgInFields([NotNull] IDbFiler filer);

		protected abstract void DwgOutFields([NotNull] IDbFiler filer);

		internal void DwgInFieldsInternal([NotNull] IDbFiler filer)
		{
			// The using declaration keeps the scope open until the method exits, including while
			// the catch block runs.
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
				DwgInFields(filer);

				// Runs only after DwgInFields returns normally. If reading throws, no notification
				// is sent, even when the handler absorbs the exception.
				_deserializationNotifier.NotifyDeserialized(this);
			}
			catch (Exception ex)
			{
				// When the handler returns true, the exception is swallowed and the method returns
				// normally. When it returns false, the bare throw rethrows the exception and keeps
				// its original stack trace.
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
			}
		}

		internal void DwgOutFieldsInternal([NotNull] IDbFiler filer)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
				// Writing sends no notification, unlike the read path above.
				DwgOutFields(filer);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
			}
		}

		protected abstract void DxfInFields([NotNull] IDbFiler filer);

		protected abstract void DxfOutFields([NotNull] IDbFiler filer);

		internal void DxfInFieldsInternal([NotNull] IDbFiler filer)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
				DxfInFields(filer);

				// Same rule as the DWG read: the notifier hears about the object only when
				// DxfInFields completes without throwing.
				_deserializationNotifier.NotifyDeserialized(this);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
			}
		}

		internal void DxfOutFieldsInternal([NotNull] IDbFiler filer)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
				DxfOutFields(filer);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
			}
		}

		protected abstract void SubErase(bool erasing);

		internal void SubEraseInternal(bool erasing)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
				// Unlike the DWG and DXF reads, erasing sends no notification. Only the
				// observation scope and the exception handling wrap the hook.
				SubErase(erasing);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
			}
		}

		protected abstract bool PreErase(bool erasing);

		internal bool PreEraseInternal(bool erasing)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
				// The hook's own return value passes straight through when it does not throw.
				return PreErase(erasing);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
				// When PreErase throws and the handler absorbs the exception, false is returned in
				// place of the hook's answer.
				return false;
			}
		}

		protected abstract void CopyFrom([NotNull] ICadDbObject obj);

		internal void CopyFromInternal([NotNull] ICadDbObject obj)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
				// If the handler absorbs an exception from CopyFrom, the copy may be left
				// part-done, and the method still returns normally.
				CopyFrom(obj);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Has no members, so code outside the assembly can pass a context to the base constructor
		/// but cannot read what it carries.
		/// </summary>
		public interface ICadContext
		{
		}

		internal sealed class CadContext : ICadContext
		{
			/// <summary>
			/// A null notifier is rejected here, so the base constructor can store it without its
			/// own check.
			/// </summary>
			internal CadContext([NotNull] IDbObjectDeserializationNotifier deserializationNotifier)
			{
				Guard.ThrowIf.Argument.IsNull(deserializationNotifier, nameof(deserializationNotifier));

				DeserializationNotifier = deserializationNotifier;
			}

			[NotNull]
			internal IDbObjectDeserializationNotifier DeserializationNotifier { get; }
		}
	}
}
