/*
 * Routes command invocations to registered actions using two dictionaries keyed by
 * CadCommandDescription, one for session commands and one for modal commands. A description may be
 * mapped in only one of them at a time. Executing looks the description up in the matching map,
 * builds a fresh CadEnvironment around the provider's current one and runs the action inside it.
 * An unmapped command prints a message to the user and returns. An exception from an action is
 * offered to CadApplication.OnUnhandledException and is rethrown unless that handler accepts it.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Commands;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class CadCommandExecutor : Disposable
{
	[NotNull]
	private readonly IInputManager _inputManager;
	[NotNull]
	private readonly CadEnvironmentInternalProvider _environmentInternalProvider;
	[NotNull]
	private readonly ILogger _logger;
	[NotNull]
	private Dictionary<CadCommandDescription, SessionCadCommand> _currentlyMappedSessionCommands = new();
	[NotNull]
	private Dictionary<CadCommandDescription, ModalCadCommand> _currentlyMappedModalCommands = new();

	internal CadCommandExecutor([NotNull] IInputManager inputManager,
								[NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
								[NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(inputManager);
		Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
		Guard.ThrowIf.Argument.IsNull(logger);

		_inputManager = inputManager;
		_environmentInternalProvider = environmentInternalProvider;
		_logger = logger;
	}

	internal void MapCadCommand([NotNull] CadCommandDescription description,
								[NotNull] SessionCadCommand sessionCadCommand)
	{
		Guard.ThrowIf.Argument.IsNull(sessionCadCommand);
		Guard.ThrowIf.Argument.IsNull(description);

		// ThrowIfDisposed runs after the null checks, so on a disposed executor a null argument is
		// still reported as an argument error first.
		ThrowIfDisposed();

		// This cross-map check keeps a description out of both maps at once. A duplicate within
		// the session map itself is caught by Dictionary.Add, which throws ArgumentException.
		if (_currentlyMappedModalCommands.ContainsKey(description))
			throw new Exception($"Command {description.Group}::{description.Name} is already mapped as modal");

		_currentlyMappedSessionCommands.Add(description, sessionCadCommand);
	}

	internal void MapCadCommand([NotNull] CadCommandDescription description,
								[NotNull] ModalCadCommand modalCadCommand)
	{
		Guard.ThrowIf.Argument.IsNull(modalCadCommand);
		Guard.ThrowIf.Argument.IsNull(description);

		ThrowIfDisposed();

		if (_currentlyMappedSessionCommands.ContainsKey(description))
			throw new Exception($"Command {description.Group}::{description.Name} is already mapped as session");

		_currentlyMappedModalCommands.Add(description, modalCadCommand);
	}

	internal void UnmapCadCommand([NotNull] CadCommandDescription description)
	{
		Guard.ThrowIf.Argument.IsNull(description);

		ThrowIfDisposed();

		// The modal Remove is the left operand of the && and therefore always runs, so the key is
		// cleared from both maps. The exception fires only when neither map held it.
		bool isRemovedFromSession = _currentlyMappedSessionCommands.Remove(description);
		if (!_currentlyMappedModalCommands.Remove(description) && !isRemovedFromSession)
			throw new Exception($"Command {description.Group}::{description.Name} was not mapped");
	}

	internal void ExecuteSessionCadCommand([NotNull] CadCommandDescription description)
	{
		Guard.ThrowIf.Argument.IsNull(description);

		ThrowIfDisposed();

		_logger.Verbose("Command {Name} was called", description.Name);

		// An unmapped description is not treated as an error: the user sees the fixed message
		// through the input manager and the method returns without running anything.
		if (!_currentlyMappedSessionCommands.TryGetValue(description, out SessionCadCommand sessionCommand))
		{
			PrintExecutionWarning();
			_logger.Verbose("Command {Name} failed to executed in current context", description.Name);
			return;
		}

		try
		{
			// A new environment is built for each call and disposed when the try block exits. If
			// the action throws, that disposal happens before the catch runs.
			using var cadEnvironment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

			_logger.Verbose("Command {Name} action will be call", description.Name);
			sessionCommand.Action(cadEnvironment);
			_logger.Verbose("Command {Name} action successfully called", description.Name);
		}
		catch (Exception e)
		{
			// When the application-level handler returns false, throw; rethrows the same exception
			// with its stack trace intact. When it returns true, the exception is swallowed.
			if (!CadApplication.OnUnhandledException(this, e))
				throw;
		}
	}

	internal void ExecuteModalCadCommand([NotNull] CadCommandDescription description, [NotNull] CadDocumentCookie document)
	{
		Guard.ThrowIf.Argument.IsNull(document);
		Guard.ThrowIf.Argument.IsNull(description);

		ThrowIfDisposed();

		_logger.Verbose("Command {Name} was called", description.Name);

		// This follows the same flow as the session path, but looks the description up in the
		// modal map and hands the document cookie to the action.
		if (!_currentlyMappedModalCommands.TryGetValue(description, out ModalCadCommand modalCommand))
		{
			PrintExecutionWarning();
			_logger.Verbose("Command {Name} failed to executed in current context", description.Name);
			return;
		}

		try
		{
			using var cadEnvironment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

			_logger.Verbose("Command {Name} action will be call", description.Name);
			modalCommand.Action(cadEnvironment, document);
			_logger.Verbose("Command {Name} action successfully called", description.Name);
		}
		catch (Exception e)
		{
			if (!CadApplication.OnUnhandledException(this, e))
				throw;
		}
	}

	private void PrintExecutionWarning() => _inputManager.Print("Невозможно выполнить данную команду в текущем контексте");
}
