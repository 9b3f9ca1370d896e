/*
 * Feeds an infinite-scroll list with the titles of stored articles, newest publication time first,
 * 20 at a time, reading straight from the RssItemsTitles table.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SeldeTra.Models;
using Xamarin.Forms.Extended;

namespace SeldeTra.Views.CustomViews
{
    /// <summary>
    /// The stored titles' text, newest first, a page at a time as the list reaches its end.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        const int iPageSize = 20;
        bool _bIsBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        public InfiniteScrollCollection<string> Items { get; }

        public bool IsBusy
        {
            get { return _bIsBusy; }
            set
            {
                _bIsBusy = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsBusy)));
            }
        }

        public MainViewModel()
        {
            Items = new InfiniteScrollCollection<string>
            {
                OnLoadMore = () =>
                {
                    IsBusy = true;
                    // The page offset is the count already loaded: with 40 titles shown, it skips
                    // 40 and takes the next 20. The query runs synchronously, so IsBusy is true
                    // only while this call runs.
                    List<string> vTitles = RssDB.myDb.Table<RssItemsTitles>().OrderByDescending(t => t.PubDateTime)
                        .Skip(Items.Count).Take(iPageSize).Select(t => t.Title).ToList();
                    IsBusy = false;
                    return Task.FromResult<IEnumerable<string>>(vTitles);
                },
                OnCanLoadMore = () => Items.Count < RssDB.myDb.Table<RssItemsTitles>().Count()
            };
            // Loads the first page as soon as the model is built.
            Items.LoadMoreAsync();
        }
    }
}
