/*
 * Generic list adapter that inflates one row layout, reuses recycled rows and lets callers fill
 * each row. GetView first calls the OnItemBind hook for subclasses, then raises ItemBound with the
 * position, row view and item. Item ids are simply positions.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Park.Droid
{
    public class ListAdapter<T> : BaseAdapter<T>
    {
        public delegate void ItemBindHandler(int position, ViewGroup v, T m);

        /// <summary>
        /// Raised after OnItemBind for each bound row; HistoryOrderActivity uses it to fill the
        /// order fields.
        /// </summary>
        public event ItemBindHandler ItemBound;

        public Activity Context { get; internal set; }

        public int ResId { get; internal set; }

        public IList<T> Data { get; internal set; }

        public ListAdapter(Activity context, int resId, List<T> data)
        {
            Context = context;
            ResId = resId;
            Data = data;
        }

        public override int Count
        {
            get
            {
                return Data.Count;
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewGroup view = null;
            if (convertView == null)
            {
                // The row root must be a ViewGroup; otherwise an exception is thrown instead of a
                // row being returned.
                var inflated = Context.LayoutInflater.Inflate(ResId, parent, false);
                if (!(inflated is ViewGroup))
                {
                    throw new Exception("布局必须继承ViewGroup。");
                }
                view = inflated as ViewGroup;
            }
            else
            {
                view = convertView as ViewGroup;
            }
            // A negative position returns the row without binding, so neither the hook nor the
            // event sees it.
            if (position < 0)
            {
                return view;
            }
            OnItemBind(position, view, Data[position]);
            if (ItemBound != null)
            {
                ItemBound(position, view, Data[position]);
            }
            return view;
        }

        protected virtual void OnItemBind(int position, ViewGroup v, T m)
        {
        }

        public override T this[int position]
        {
            get
            {
                return Data[position];
            }
        }
    }
}
