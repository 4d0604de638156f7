// Plain stand-in for the lifecycle part of Xamarin.Forms.Platform.Android's Platform and page
// renderers, without drawing. Every page shown gets IsPlatformEnabled; pages get SendAppearing /
// SendDisappearing when the main page changes, on NavigationPage push and pop, on modal push and
// pop (this is the application's modal navigation, as the Android Platform is), when a flyout's
// Detail or a tabbed page's current page changes; ScrollView.ScrollToAsync completes at once;
// inputs and pickers take focus when asked (Focus, Unfocus), one at a time.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>Shows one application's pages and keeps its modal stack.</summary>
    internal sealed class PagePlatform : INavigation
    {
        private static readonly ConditionalWeakTable<Application, PagePlatform> _platforms = new ConditionalWeakTable<Application, PagePlatform>();
        private static readonly ConditionalWeakTable<Element, object> _hooked = new ConditionalWeakTable<Element, object>();
        private readonly Application _app;
        private readonly List<Page> _modals = new List<Page>();
        private static VisualElement _focused;

        private PagePlatform(Application app)
        {
            _app = app;
        }

        IReadOnlyList<Page> INavigation.ModalStack => _modals.ToList();

        IReadOnlyList<Page> INavigation.NavigationStack => new List<Page>();

        private Page Top => _modals.Count > 0 ? _modals[_modals.Count - 1] : _app.MainPage;

        internal static void Attach(Application app)
        {
            var platform = new PagePlatform(app);
            if (app != null && _platforms.TryAdd(app, platform))
            {
                app.NavigationProxy.Inner = platform;
                app.PropertyChanging += platform.OnAppPropertyChanging;
                app.PropertyChanged += platform.OnAppPropertyChanged;
                platform.Show(app.MainPage);
            }
        }

        Task INavigation.PushModalAsync(Page modal) => PushModal(modal);

        /// <summary>
        /// Here animated is ignored and the task completes at once. The Android Platform can
        /// animate a modal page in and completes its task after that.
        /// </summary>
        Task INavigation.PushModalAsync(Page modal, bool animated) => PushModal(modal);

        Task<Page> INavigation.PopModalAsync() => PopModal();

        /// <summary>
        /// Here animated is ignored as well, and the popped page returns at once without the
        /// animation the Android Platform can run.
        /// </summary>
        Task<Page> INavigation.PopModalAsync(bool animated) => PopModal();

        Task INavigation.PushAsync(Page page) => throw NotGlobal();

        Task INavigation.PushAsync(Page page, bool animated) => throw NotGlobal();

        Task<Page> INavigation.PopAsync() => throw NotGlobal();

        Task<Page> INavigation.PopAsync(bool animated) => throw NotGlobal();

        Task INavigation.PopToRootAsync() => throw NotGlobal();

        Task INavigation.PopToRootAsync(bool animated) => throw NotGlobal();

        void INavigation.InsertPageBefore(Page page, Page before) => throw NotGlobal();

        void INavigation.RemovePage(Page page) => throw NotGlobal();

        private static System.InvalidOperationException NotGlobal() => new System.InvalidOperationException("Not supported globally on Android, please use a NavigationPage.");

        // A new main page replaces the whole screen, modal pages included.
        private void OnAppPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                _modals.AsEnumerable().Reverse().Append(_app.MainPage).ToList().ForEach(Disappear);
                _modals.Clear();
            }
        }

        private void OnAppPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                Show(_app.MainPage);
            }
        }

        private void Show(Page page)
        {
            if (page != null)
            {
                Enable(page);
                Appear(page);
                Forms.OnPageShown(Leaf(Top));
            }
        }

        private Task PushModal(Page modal)
        {
            Disappear(Top);
            _modals.Add(modal);
            Show(modal);
            return Task.CompletedTask;
        }

        private Task<Page> PopModal()
        {
            var modal = _modals[_modals.Count - 1];
            _modals.Remove(modal);
            Disappear(modal);
            Show(Top);
            return Task.FromResult(modal);
        }

        private static void Enable(Page page)
        {
            if (page == null)
            {
                return;
            }

            page.IsPlatformEnabled = true;
            if (_hooked.TryAdd(page, null))
            {
                page.ChildAdded += (s, e) => Enable(e.Element as Page);
                page.PropertyChanging += OnPagePropertyChanging;
                page.PropertyChanged += OnPagePropertyChanged;
                page.DescendantAdded += (s, e) => Hook(e.Element);
                page.Descendants().ToList().ForEach(Hook);
            }

            page.LogicalChildren.OfType<Page>().ToList().ForEach(Enable);
        }

        private static void Hook(Element element)
        {
            if (element is ScrollView scroll && _hooked.TryAdd(scroll, null))
            {
                scroll.ScrollToRequested += (s, e) => scroll.SendScrollFinished();
            }
            else if ((element is InputView || element is Picker) && _hooked.TryAdd(element, null))
            {
                ((VisualElement)element).FocusChangeRequested += OnFocusChangeRequested;
            }
        }

        // As the native view's focus change reaches Forms: the view that had focus loses it.
        private static void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            var element = (VisualElement)sender;
            if (e.Focus && _focused != null && _focused != element)
            {
                ((IElementController)_focused).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }

            _focused = e.Focus ? element : _focused == element ? null : _focused;
            ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.Focus);
            e.Result = true;
        }

        private static void OnPagePropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            var old = Child((Page)sender, e.PropertyName);
            if (old != null && ShownIn((Page)sender) != null)
            {
                Disappear(old);
            }
        }

        private static void OnPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var child = Child((Page)sender, e.PropertyName);
            Enable(child);
            var platform = child == null ? null : ShownIn((Page)sender);
            if (platform != null)
            {
                Appear(child);
                Forms.OnPageShown(Leaf(platform.Top));
            }
        }

        // The shown child a container property names.
        private static Page Child(Page page, string property)
        {
            return property == "CurrentPage" ? (page as IPageContainer<Page>)?.CurrentPage
                : property == "Detail" ? (page as FlyoutPage)?.Detail
                : property == "Flyout" ? (page as FlyoutPage)?.Flyout : null;
        }

        // The platform whose screen shows the page, or null when it is not on screen.
        private static PagePlatform ShownIn(Page page)
        {
            Element child = page;
            for (var parent = page.Parent; parent != null; child = parent, parent = parent.Parent)
            {
                if (parent is Application app)
                {
                    return _platforms.TryGetValue(app, out var platform) && platform.Top == child ? platform : null;
                }

                if ((parent is IPageContainer<Page> container && container.CurrentPage != child)
                    || (parent is FlyoutPage flyout && flyout.Detail != child && flyout.Flyout != child))
                {
                    return null;
                }
            }

            return null;
        }

        private static Page Leaf(Page page)
        {
            var inner = (page as IPageContainer<Page>)?.CurrentPage ?? (page as FlyoutPage)?.Detail;
            return inner == null ? page : Leaf(inner);
        }

        private static void Appear(Page page)
        {
            if (page != null)
            {
                page.SendAppearing();
                Appear((page as IPageContainer<Page>)?.CurrentPage);
                Appear((page as FlyoutPage)?.Flyout);
                Appear((page as FlyoutPage)?.Detail);
            }
        }

        private static void Disappear(Page page)
        {
            if (page != null)
            {
                Disappear((page as IPageContainer<Page>)?.CurrentPage);
                Disappear((page as FlyoutPage)?.Detail);
                Disappear((page as FlyoutPage)?.Flyout);
                page.SendDisappearing();
            }
        }
    }
}
