/*
 * Bundles the services given to custom-object graphics code into one stack-only value. Only the
 * MText creator is required and checked for null. The other services are stored as given and may
 * be null, so code using them must check first.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
	[PublicAPI]
	public readonly ref struct GraphicController
	{
		public GraphicController([NotNull] IMTextCreator mTextCreator, DocManager databaseOpener, CadDatabaseProvider databaseProvider, OpenCadObjectService openCadObjectService, Mc3DPartsManipulator partsManipulator, McFlattenService flattenService)
		{
			Guard.ThrowIf.Argument.IsNull(mTextCreator, nameof(mTextCreator));

			MTextCreator = mTextCreator;
			// The DocManager argument is exposed under the name DatabaseOpener.
			DatabaseOpener = databaseOpener;
			DatabaseProvider = databaseProvider;
			OpenCadObjectService = openCadObjectService;
			PartsManipulator = partsManipulator;
			FlattenService = flattenService;
		}

		[NotNull]
		public IMTextCreator MTextCreator { get; }

		[CanBeNull]
		public DocManager DatabaseOpener { get; }

		[CanBeNull]
		public CadDatabaseProvider DatabaseProvider { get; }

		[CanBeNull]
		public OpenCadObjectService OpenCadObjectService { get; }

		[CanBeNull]
		public Mc3DPartsManipulator PartsManipulator { get; }

		[CanBeNull]
		public McFlattenService FlattenService { get; }
	}
}
