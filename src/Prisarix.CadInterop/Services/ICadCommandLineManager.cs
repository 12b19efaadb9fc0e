using System.Threading.Tasks;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

// ReSharper disable CheckNamespace

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Defaults leave activation and echo on and wrapUpInactiveDoc off. Check
    /// CanSendStringToExecute first when refusal must be told apart from failure.
    /// </summary>
    [PublicAPI]
    public interface ICadCommandLineManager
    {
        /// <summary>
        /// Послать строку в активный документ для выполнения
        /// </summary>
        /// <param name="string">Строка, которая должна быть введена в активный документ.</param>
        /// <param name="activate">Переводить ли фокус на основную программу при завершении</param>
        /// <param name="wrapUpInactiveDoc">Игнорировать текущий активный документ</param>
        /// <param name="echoString">Вывести выполняемую строку в командную строку</param>
        bool TrySendStringToExecute([NotNull]string @string, bool activate = true, bool wrapUpInactiveDoc = false, bool echoString = true);

        /// <summary>
        /// Проверка возможности выполнения команды
        /// </summary>
        /// <returns>True - If you can SendStringToExecute and if activate is true SetFocus to the CAD application</returns>
        [MustUseReturnValue]
        bool CanSendStringToExecute();

        /// <summary>
        /// The returned task, not a bool, reports when the interrupt attempt for the database
        /// finishes.
        /// </summary>
        Task TryInterruptAsync([NotNull] CadDatabaseId databaseId);
    }

    /// <summary>
    /// Internal counterpart without the interrupt call. Optional defaults bind at the call site by
    /// static type, so keep them identical in both interfaces.
    /// </summary>
    internal interface ICadCommandLineManagerInternal
    {
        /// <summary>
        /// Послать строку в активный документ для выполнения
        /// </summary>
        /// <param name="string">Строка, которая должна быть введена в активный документ.</param>
        /// <param name="activate">Переводить ли фокус на основную программу при завершении</param>
        /// <param name="wrapUpInactiveDoc">Игнорировать текущий активный документ</param>
        /// <param name="echoString">Вывести выполняемую строку в командную строку</param>
        bool TrySendStringToExecute([NotNull]string @string, bool activate = true, bool wrapUpInactiveDoc = false, bool echoString = true);

        /// <summary>
        /// Проверка возможности выполнения команды
        /// </summary>
        /// <returns>True - If you can SendStringToExecute and if activate is true SetFocus to the CAD application</returns>
        [MustUseReturnValue]
        bool CanSendStringToExecute();
    }
}
