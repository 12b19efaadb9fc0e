using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.CodeConventions.Attributes;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
	[PublicAPI]
	public abstract partial class CadDbObjectBase : ICustomDbObject
	{
		[CanBeNull]
		private IDbObjectController _dbObjectController;

		[NotNull]
		private IDbObjectDeserializationNotifier _deserializationNotifier;

		protected CadDbObjectBase([NotNull] ICadContext context)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));

			var cadContext = context.ThrowIfMismatchContext<CadContext>();
			_deserializationNotifier = cadContext.DeserializationNotifier;
		}

		#region ICadDbObject

		INativeObjectWrapper INativeObjectHolder.NativeObject => DbObjectController.NativeObject;

		[NotNull]
		internal IDbObjectController DbObjectController
		{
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
			return new UndoRecordingCookie(DbObjectController);
		}

		#endregion

		protected abstract void DwgInFields([NotNull] IDbFiler filer);

		protected abstract void DwgOutFields([NotNull] IDbFiler filer);

		internal void DwgInFieldsInternal([NotNull] IDbFiler filer)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
				DwgInFields(filer);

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

		internal void DwgOutFieldsInternal([NotNull] IDbFiler filer)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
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
				return PreErase(erasing);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
				return false;
			}
		}

		protected abstract void CopyFrom([NotNull] ICadDbObject obj);

		internal void CopyFromInternal([NotNull] ICadDbObject obj)
		{
			using var scope = ClientCodeObservation.EnterClientCode();
			try
			{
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

		internal sealed class CadContext : ICadContext
		{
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
