using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    ///     Координатор реакторов приложений САПР.
    /// </summary>
    /// <remarks>
    ///     Ознакомится с документацией по <see href="https://www.autodesk.com/autodesk-university/class/Reactors-Explained-Basics-Using-ObjectARX-2015">реакторам AutoCAD</see>
    /// </remarks>
    [PublicAPI]
    public readonly ref struct DocManagerReactorRegistrator
    {
        [NotNull]
        private readonly IDocManagerReactorRegistrator _docManagerReactorRegistrator;

        /// <summary>
        /// Being a readonly ref struct, an instance stays on the stack: it cannot be boxed, kept in
        /// a class field or captured by a lambda. A default instance skips this constructor and
        /// leaves the field null.
        /// </summary>
        internal DocManagerReactorRegistrator([NotNull] IDocManagerReactorRegistrator docManagerReactorRegistrator)
        {
            Guard.ThrowIf.Argument.IsNull(docManagerReactorRegistrator, nameof(docManagerReactorRegistrator));
            _docManagerReactorRegistrator = docManagerReactorRegistrator;
        }

        /// <summary>
        ///     Регистрация реактора для контроля событий текущего приложения
        /// </summary>
        /// <param name="reactor">
        ///     Новый реактор
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="reactor"/> равен <see langword="null"/>
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        ///     Методы был вызван для уничтоженного объекта
        /// </exception>
        public void Registrate([NotNull] IDocManagerReactor reactor)
        {
            // The null check happens here, so the ArgumentNullException is raised before the call
            // is forwarded.
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            _docManagerReactorRegistrator.Registrate(reactor);
        }

        /// <summary>
        ///     Отменяет регистрацию реактора для контроля событий текущего приложения
        /// </summary>
        /// <param name="reactor">
        ///     Уже зарегистрированный реактор
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="reactor"/> равен <see langword="null"/>
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        ///     Методы был вызван для уничтоженного объекта
        /// </exception>
        /// <exception cref="ArgumentException">
        ///     Данный реактор отсутствует в коллекции
        /// </exception>
        public void Unregistrate([NotNull] IDocManagerReactor reactor)
        {
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            // This wrapper checks only for null, so the documented ObjectDisposedException and
            // ArgumentException can come only from this forwarded call.
            _docManagerReactorRegistrator.Unregistrate(reactor);
        }

        internal void Dispose()
        {
            
        }
    }
}
