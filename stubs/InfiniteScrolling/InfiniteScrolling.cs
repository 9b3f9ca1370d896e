// Stand-in for the infinite scrolling UI package (no registry serves it): a list behavior that asks
// its items for more when the last one appears and none is loading.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Xamarin.Forms.Extended
{
    public interface IInfiniteScrollLoader
    {
        bool CanLoadMore { get; }
        Task LoadMoreAsync();
    }

    /// <summary>A list whose next items come from OnLoadMore while OnCanLoadMore allows.</summary>
    public class InfiniteScrollCollection<T> : ObservableCollection<T>, IInfiniteScrollLoader
    {
        public Func<Task<IEnumerable<T>>> OnLoadMore { get; set; }
        public Func<bool> OnCanLoadMore { get; set; }

        public bool CanLoadMore => OnCanLoadMore?.Invoke() ?? true;

        public async Task LoadMoreAsync()
        {
            if (OnLoadMore == null) return;
            foreach (var item in await OnLoadMore())
                Add(item);
        }
    }

    public class InfiniteScrollBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty IsLoadingMoreProperty = BindableProperty.Create(
            nameof(IsLoadingMore), typeof(bool), typeof(InfiniteScrollBehavior), false);

        public bool IsLoadingMore
        {
            get => (bool)GetValue(IsLoadingMoreProperty);
            set => SetValue(IsLoadingMoreProperty, value);
        }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.BindingContextChanged += OnListBindingContextChanged;
            bindable.ItemAppearing += OnItemAppearing;
            BindingContext = bindable.BindingContext;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.BindingContextChanged -= OnListBindingContextChanged;
            bindable.ItemAppearing -= OnItemAppearing;
            base.OnDetachingFrom(bindable);
        }

        void OnListBindingContextChanged(object sender, EventArgs e) => BindingContext = ((ListView)sender).BindingContext;

        /// <summary>
        /// This stub only reads IsLoadingMore and never sets it around the load, unlike the real
        /// behavior, which sets it while LoadMoreAsync runs.
        /// </summary>
        async void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (IsLoadingMore || !(((ListView)sender).ItemsSource is IInfiniteScrollLoader loader)) return;
            var items = (System.Collections.IList)loader;
            if (items.Count == 0 || !Equals(items[items.Count - 1], e.Item) || !loader.CanLoadMore) return;
            await loader.LoadMoreAsync();
        }
    }
}
