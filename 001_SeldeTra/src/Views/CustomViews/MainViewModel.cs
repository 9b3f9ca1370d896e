using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SeldeTra.Models;
using Xamarin.Forms.Extended;

namespace SeldeTra.Views.CustomViews
{
    /// <summary>
    /// The stored titles, newest first, a page at a time as the list reaches its end.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        const int PageSize = 20;
        bool _isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        public InfiniteScrollCollection<RssItemsTitles> Items { get; }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsBusy)));
            }
        }

        public MainViewModel()
        {
            Items = new InfiniteScrollCollection<RssItemsTitles>
            {
                OnLoadMore = () =>
                {
                    IsBusy = true;
                    List<RssItemsTitles> page = RssDB.myDb.Table<RssItemsTitles>().OrderByDescending(t => t.PubDateTime)
                        .Skip(Items.Count).Take(PageSize).ToList();
                    IsBusy = false;
                    return Task.FromResult<IEnumerable<RssItemsTitles>>(page);
                },
                OnCanLoadMore = () => Items.Count < RssDB.myDb.Table<RssItemsTitles>().Count()
            };
            Items.LoadMoreAsync();
        }
    }
}
