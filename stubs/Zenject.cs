// Stand-in for Zenject (Extenject): a small working dependency-injection container with the
// Bind/BindInstance chain, Resolve, and ScriptableObject installers.
namespace Zenject
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using UnityEngine;

    public class DiContainer
    {
        private readonly Dictionary<Type, Binding> _bindings = new Dictionary<Type, Binding>();

        public ScopeArgNonLazyBinder BindInstance<TContract>(TContract p_instance)
        {
            Binding binding = AddBinding(typeof(TContract));
            binding.SetInstance(p_instance);
            return new ScopeArgNonLazyBinder(binding);
        }

        public ConcreteBinderGeneric<TContract> Bind<TContract>()
        {
            return new ConcreteBinderGeneric<TContract>(AddBinding(typeof(TContract)));
        }

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public void Install(ScriptableObjectInstallerBase p_installer)
        {
            p_installer.InstallInto(this);
        }

        /// <summary>
        /// Builds every NonLazy binding; called once installing is done.
        /// </summary>
        public void ResolveRoots()
        {
            foreach (Binding binding in _bindings.Values.Where(p_binding => p_binding.IsNonLazy).ToList())
            {
                binding.GetInstance(this);
            }
        }

        internal object Resolve(Type p_contractType)
        {
            if (!_bindings.TryGetValue(p_contractType, out Binding binding))
            {
                // A missing binding throws InvalidOperationException in this stub, whereas Zenject
                // throws its own ZenjectException.
                throw new InvalidOperationException($"Nothing is bound to {p_contractType.Name}.");
            }

            return binding.GetInstance(this);
        }

        internal bool IsBound(Type p_contractType)
        {
            return _bindings.ContainsKey(p_contractType);
        }

        /// <summary>
        /// A contract that is already bound throws here, unlike Zenject, which accepts several
        /// bindings for one contract and leaves it to Resolve to throw when more than one matches.
        /// </summary>
        private Binding AddBinding(Type p_contractType)
        {
            if (_bindings.ContainsKey(p_contractType))
            {
                throw new InvalidOperationException($"{p_contractType.Name} is already bound.");
            }

            var binding = new Binding(p_contractType);
            _bindings.Add(p_contractType, binding);
            return binding;
        }
    }

    /// <summary>
    /// One contract: either a given instance, or a concrete type built through its constructor
    /// (once when single, on every resolve otherwise).
    /// </summary>
    internal class Binding
    {
        private readonly List<(Type Type, object Value)> _arguments = new List<(Type Type, object Value)>();
        private object _instance;
        private bool _hasInstance;
        private bool _isBuilding;

        public Binding(Type p_contractType)
        {
            ContractType = p_contractType;
            ConcreteType = p_contractType;
        }

        public Type ContractType { get; }

        public Type ConcreteType { get; set; }

        public bool IsSingle { get; set; }

        public bool IsNonLazy { get; set; }

        public void SetInstance(object p_instance)
        {
            _instance = p_instance;
            _hasInstance = true;
        }

        public void AddArgument(Type p_type, object p_value)
        {
            _arguments.Add((p_type, p_value));
        }

        public object GetInstance(DiContainer p_container)
        {
            if (_hasInstance)
            {
                return _instance;
            }

            object built = Build(p_container);

            if (IsSingle)
            {
                SetInstance(built);
            }

            return built;
        }

        private object Build(DiContainer p_container)
        {
            if (_isBuilding)
            {
                throw new InvalidOperationException($"{ConcreteType.Name} depends on itself.");
            }

            ConstructorInfo constructor = ChooseConstructor();
            ParameterInfo[] parameters = constructor.GetParameters();
            var values = new object[parameters.Length];
            var unusedArguments = new List<(Type Type, object Value)>(_arguments);

            _isBuilding = true;

            try
            {
                for (int i = 0; i < parameters.Length; i++)
                {
                    values[i] = GetParameterValue(parameters[i], unusedArguments, p_container);
                }
            }
            finally
            {
                _isBuilding = false;
            }

            // The built object only gets its constructor parameters filled in this stub; Zenject
            // also injects into fields, properties and methods marked with [Inject] after
            // construction.
            return constructor.Invoke(values);
        }

        private ConstructorInfo ChooseConstructor()
        {
            ConstructorInfo[] constructors = ConcreteType.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            ConstructorInfo[] publicConstructors = constructors.Where(p_constructor => p_constructor.IsPublic).ToArray();
            ConstructorInfo[] candidates = publicConstructors.Length > 0 ? publicConstructors : constructors;

            if (ConcreteType.IsAbstract || candidates.Length == 0)
            {
                throw new InvalidOperationException($"{ContractType.Name} is bound to {ConcreteType.Name}, which cannot be built.");
            }

            return candidates.OrderByDescending(p_constructor => p_constructor.GetParameters().Length).First();
        }

        private object GetParameterValue(ParameterInfo p_parameter, List<(Type Type, object Value)> p_unusedArguments, DiContainer p_container)
        {
            int argumentIndex = p_unusedArguments.FindIndex(p_argument => p_parameter.ParameterType.IsAssignableFrom(p_argument.Type));

            if (argumentIndex >= 0)
            {
                object value = p_unusedArguments[argumentIndex].Value;
                p_unusedArguments.RemoveAt(argumentIndex);
                return value;
            }

            if (p_container.IsBound(p_parameter.ParameterType))
            {
                return p_container.Resolve(p_parameter.ParameterType);
            }

            if (p_parameter.HasDefaultValue)
            {
                return p_parameter.DefaultValue;
            }

            throw new InvalidOperationException($"Cannot build {ConcreteType.Name}: nothing is given or bound for its parameter '{p_parameter.Name}' ({p_parameter.ParameterType.Name}).");
        }
    }

    public class NonLazyBinder
    {
        internal NonLazyBinder(Binding p_binding)
        {
            Binding = p_binding;
        }

        internal Binding Binding { get; }

        /// <summary>
        /// Builds the binding when the container's roots are resolved, instead of on first use.
        /// </summary>
        public void NonLazy()
        {
            Binding.IsNonLazy = true;
        }
    }

    public class ArgNonLazyBinder : NonLazyBinder
    {
        internal ArgNonLazyBinder(Binding p_binding) : base(p_binding)
        {
        }

        /// <summary>
        /// Gives a constructor argument, used for the first parameter its type fits.
        /// </summary>
        public NonLazyBinder WithArguments<TArgument>(TArgument p_argument)
        {
            Binding.AddArgument(typeof(TArgument), p_argument);
            return new NonLazyBinder(Binding);
        }
    }

    public class ScopeArgNonLazyBinder : ArgNonLazyBinder
    {
        internal ScopeArgNonLazyBinder(Binding p_binding) : base(p_binding)
        {
        }

        /// <summary>
        /// One object for every resolve; without it each resolve builds a new one.
        /// </summary>
        public ArgNonLazyBinder AsSingle()
        {
            Binding.IsSingle = true;
            return new ArgNonLazyBinder(Binding);
        }
    }

    public class ConcreteBinderGeneric<TContract> : ScopeArgNonLazyBinder
    {
        internal ConcreteBinderGeneric(Binding p_binding) : base(p_binding)
        {
        }

        public ScopeArgNonLazyBinder To<TConcrete>() where TConcrete : TContract
        {
            Binding.ConcreteType = typeof(TConcrete);
            return new ScopeArgNonLazyBinder(Binding);
        }
    }

    public abstract class ScriptableObjectInstallerBase : ScriptableObject
    {
        private DiContainer _container;

        protected DiContainer Container => _container;

        public virtual void InstallBindings()
        {
        }

        internal void InstallInto(DiContainer p_container)
        {
            _container = p_container;
            InstallBindings();
        }
    }

    public class ScriptableObjectInstaller : ScriptableObjectInstallerBase
    {
    }
}
