/*
 * Root container holding the databases and player; Install starts every project manager registered
 * before it runs.
 */
using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Architecture.Logic
{
    public class ProjectContainer : ElementsContainer<IProjectContainer>, IProjectContainer
    {
        public ProjectContainer(DatabasesContainer p_databases)
        {
            Databases = p_databases;
        }

        public IObjectContainer Player { get; internal set; }

        public IDatabasesContainer Databases { get; }

        /// <summary>
        /// Starts the project managers created so far.
        /// </summary>
        public void Install()
        {
            // All managers are initialized before any is enabled, so enabling may rely on the
            // others' initialization.
            InitializeElements();
            EnableElements();
        }
    }
}
