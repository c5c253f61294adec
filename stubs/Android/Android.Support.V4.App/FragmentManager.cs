// Stand-in for the Android Support library: the fragment manager (one per activity, a child one per fragment); transactions and pops are queued and run in order on the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Host;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity host;
        private readonly Fragment parent;
        private readonly List<Fragment> added = new List<Fragment>();
        private readonly List<Fragment> active = new List<Fragment>();
        private readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        private readonly Queue<Action> pending = new Queue<Action>();

        internal FragmentManager(FragmentActivity host, Fragment parent)
        {
            this.host = host;
            this.parent = parent;
        }

        public int BackStackEntryCount
        {
            get { return backStack.Count; }
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return added.LastOrDefault(f => f.Tag == tag) ?? active.LastOrDefault(f => f.Tag == tag);
        }

        public Fragment FindFragmentById(int id)
        {
            return added.LastOrDefault(f => f.ContainerId == id) ?? active.LastOrDefault(f => f.ContainerId == id);
        }

        public IBackStackEntry GetBackStackEntryAt(int index)
        {
            return backStack[index];
        }

        public void PopBackStack()
        {
            Enqueue(() =>
            {
                if (backStack.Count > 0)
                {
                    Pop();
                }
            });
        }

        /// <summary>
        /// Unlike Android's popBackStackImmediate, no state check is made, so this pops even after
        /// the activity has stopped.
        /// </summary>
        internal bool PopBackStackImmediate()
        {
            Execute();
            if (backStack.Count == 0)
            {
                return false;
            }
            Pop();
            return true;
        }

        internal bool IsAdded(Fragment fragment)
        {
            return added.Contains(fragment);
        }

        // As on Android, nothing may be committed once the activity has stopped (its state is saved).
        internal void Enqueue(Action operation)
        {
            if (host.State >= ActivityState.Stopped)
            {
                throw new Java.Lang.RuntimeException("IllegalStateException: " + (host.State == ActivityState.Destroyed ? "Activity has been destroyed" : "Can not perform this action after onSaveInstanceState"));
            }
            pending.Enqueue(operation);
            Device.Post(Execute);
        }

        internal void Execute()
        {
            while (pending.Count > 0 && host.State < ActivityState.Destroyed)
            {
                pending.Dequeue()();
            }
        }

        internal void Run(FragmentTransaction transaction)
        {
            foreach (var (op, fragment, container, tag) in transaction.Ops)
            {
                switch (op)
                {
                    case FragmentTransaction.Op.Replace:
                        foreach (Fragment old in added.Where(f => f.ContainerId == container).ToList())
                        {
                            Remove(old, transaction.OnBackStack);
                            transaction.Done.Add((FragmentTransaction.Op.Remove, old));
                        }
                        Add(fragment, container, tag);
                        transaction.Done.Add((FragmentTransaction.Op.Add, fragment));
                        break;
                    case FragmentTransaction.Op.Add:
                        Add(fragment, container, tag);
                        transaction.Done.Add((op, fragment));
                        break;
                    case FragmentTransaction.Op.Detach:
                        if (added.Remove(fragment))
                        {
                            DestroyView(fragment);
                        }
                        transaction.Done.Add((op, fragment));
                        break;
                    case FragmentTransaction.Op.Attach:
                        if (!added.Contains(fragment) && active.Contains(fragment))
                        {
                            added.Add(fragment);
                            CreateView(fragment);
                        }
                        transaction.Done.Add((op, fragment));
                        break;
                }
            }
            if (transaction.OnBackStack)
            {
                backStack.Add(transaction);
            }
        }

        // Undoes the last back stack entry, last operation first.
        private void Pop()
        {
            FragmentTransaction transaction = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            for (int i = transaction.Done.Count - 1; i >= 0; i--)
            {
                var (op, fragment) = transaction.Done[i];
                switch (op)
                {
                    case FragmentTransaction.Op.Add:
                        Remove(fragment, backStack.Any(t => t.Done.Any(d => d.Fragment == fragment)));
                        break;
                    case FragmentTransaction.Op.Remove:
                    case FragmentTransaction.Op.Detach:
                        if (!added.Contains(fragment))
                        {
                            added.Add(fragment);
                            CreateView(fragment);
                        }
                        break;
                    case FragmentTransaction.Op.Attach:
                        added.Remove(fragment);
                        DestroyView(fragment);
                        break;
                }
            }
        }

        private void Add(Fragment fragment, int container, string tag)
        {
            if (!active.Contains(fragment))
            {
                active.Add(fragment);
            }
            fragment.FragmentManager = this;
            fragment.Activity = host;
            fragment.ContainerId = container;
            fragment.Tag = tag ?? fragment.Tag;
            // Of the fragment lifecycle only OnCreate, OnCreateView and OnDestroyView are called
            // here, while Android also calls OnAttach, OnStart, OnResume and the rest.
            if (!fragment.Created)
            {
                fragment.Created = true;
                fragment.OnCreate(null);
            }
            // Adding a fragment that is already added puts it in the list twice here, while
            // Android throws IllegalStateException "Fragment already added".
            added.Add(fragment);
            CreateView(fragment);
        }

        // A removed fragment that a back stack entry still holds keeps its state; otherwise it is destroyed and detached.
        private void Remove(Fragment fragment, bool keep)
        {
            added.Remove(fragment);
            DestroyView(fragment);
            if (!keep)
            {
                active.Remove(fragment);
                fragment.ChildManagerIfAny?.DestroyAll();
                fragment.FragmentManager = null;
                fragment.Activity = null;
            }
        }

        private void DestroyAll()
        {
            foreach (Fragment fragment in active.ToList())
            {
                Remove(fragment, false);
            }
            backStack.Clear();
        }

        private void CreateView(Fragment fragment)
        {
            if (fragment.ContainerId == 0)
            {
                return;
            }
            Android.Views.View found = parent == null ? host.FindViewById(fragment.ContainerId) : parent.View?.FindViewById(fragment.ContainerId);
            var container = found as ViewGroup ?? throw new Java.Lang.RuntimeException("IllegalArgumentException: No view found for id 0x" + fragment.ContainerId.ToString("x") + " (" + AppResources.NameOf(fragment.ContainerId) + ") for fragment " + fragment.GetType().Name);
            Android.Views.View view = fragment.OnCreateView(LayoutInflater.From(host), container, null);
            fragment.View = view;
            if (view != null)
            {
                view.Covers = true;
                container.AddView(view);
            }
            fragment.ChildManagerIfAny?.RestoreViews();
        }

        private void DestroyView(Fragment fragment)
        {
            FragmentManager children = fragment.ChildManagerIfAny;
            if (children != null)
            {
                foreach (Fragment child in children.added)
                {
                    children.DestroyView(child);
                }
            }
            if (fragment.View != null)
            {
                fragment.OnDestroyView();
            }
            fragment.View?.ParentGroup?.RemoveView(fragment.View);
            fragment.View = null;
        }

        private void RestoreViews()
        {
            foreach (Fragment fragment in added.Where(f => f.View == null).ToList())
            {
                CreateView(fragment);
            }
        }

        public interface IBackStackEntry
        {
            string Name { get; }
        }
    }

    public class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
    {
        private readonly FragmentManager manager;
        private bool committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        internal enum Op
        {
            Add,
            Replace,
            Remove,
            Detach,
            Attach
        }

        public string Name { get; private set; }
        internal bool OnBackStack { get; private set; }
        internal List<(Op, Fragment, int, string)> Ops { get; } = new List<(Op, Fragment, int, string)>();
        internal List<(Op Op, Fragment Fragment)> Done { get; } = new List<(Op, Fragment)>();

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            Ops.Add((Op.Add, fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            return Replace(containerViewId, fragment, null);
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            Ops.Add((Op.Replace, fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Detach(Fragment fragment)
        {
            Ops.Add((Op.Detach, fragment, 0, null));
            return this;
        }

        public FragmentTransaction Attach(Fragment fragment)
        {
            Ops.Add((Op.Attach, fragment, 0, null));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            OnBackStack = true;
            Name = name;
            return this;
        }

        public int Commit()
        {
            Committed();
            manager.Enqueue(() => manager.Run(this));
            // Always -1 in this stub, while Android returns the back stack entry's identifier when
            // AddToBackStack was called and a negative number otherwise.
            return -1;
        }

        /// <summary>
        /// Unlike Android's commitNow, this allows a back stack entry and runs even after the
        /// activity has stopped, since no state check is made.
        /// </summary>
        internal void CommitNow()
        {
            Committed();
            manager.Run(this);
        }

        private void Committed()
        {
            if (committed)
            {
                throw new Java.Lang.RuntimeException("IllegalStateException: commit already called");
            }
            committed = true;
        }
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager manager;
        private FragmentTransaction current;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        // As Android's: a page's fragment is found again by its tag, else made by GetItem and added to the pager.
        internal override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            current ??= manager.BeginTransaction();
            string name = "android:switcher:" + container.Id + ":" + position;
            Fragment fragment = manager.FindFragmentByTag(name);
            if (fragment != null)
            {
                current.Attach(fragment);
            }
            else
            {
                fragment = GetItem(position);
                current.Add(container.Id, fragment, name);
            }
            return fragment;
        }

        internal override void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            current ??= manager.BeginTransaction();
            current.Detach((Fragment)item);
        }

        internal override void FinishUpdate(ViewGroup container)
        {
            current?.CommitNow();
            current = null;
        }

        internal override Android.Views.View ViewOf(Java.Lang.Object item)
        {
            return ((Fragment)item).View;
        }
    }
}
