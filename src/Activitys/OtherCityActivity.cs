/*
 * Lets the user pick a city in two steps inside a ViewFlipper. The first child lists provinces
 * read from Provinces.json, and tapping one fills the second child with the matching entries from
 * Citys.json and slides to it. Tapping a city starts OtherAddressActivity for a result with a
 * "City" extra, plus "quyu" for ids outside 5 to 371, and an OK result is passed straight back to
 * this activity's caller.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;

namespace Park.Droid.Activitys
{
    [Activity]
    public class OtherCityActivity : FrameActivity
    {
        ViewFlipper viewFlipper;

        ListView lvProvince;

        ListView lvCity;

        /// <summary>
        /// Every city entry, loaded once at startup and sorted by the key SpellOfChar gives for its
        /// name; ProvinceClick filters this list by ProId instead of reading the asset again.
        /// </summary>
        List<model.CityModel> citys;

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            this.SetContent(viewFlipper = LayoutInflater.Inflate(Resource.Layout.CityAndTypeSingleView, null, false) as ViewFlipper);
            this.Caption = "选择城市";

            lvProvince = FindViewById<ListView>(Resource.Id.lvProvinces);
            lvProvince.ItemClick += ProvinceClick;

            lvCity = FindViewById<ListView>(Resource.Id.lvCitys);
            lvCity.ItemClick += CityClick;

            using (var sr = new StreamReader(Assets.Open("Provinces.json")))
            {
                var adapter = new ListAdapter<model.CityModel>(this, Resource.Layout.CityTypeRowView,
                                                                     JsonConvert.DeserializeObject<List<model.CityModel>>(sr.ReadToEnd()));
                adapter.ItemBound += ItemBound;
                lvProvince.Adapter = adapter;
            }

            using (var sr = new StreamReader(Assets.Open("Citys.json")))
            {
                citys = JsonConvert.DeserializeObject<List<model.CityModel>>(sr.ReadToEnd()).OrderBy(m => m.Name.SpellOfChar()).ToList();
            }
        }

        private void ProvinceClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var m = (lvProvince.Adapter as ListAdapter<model.CityModel>)[e.Position];
            var adapter = new ListAdapter<model.CityModel>(this, Resource.Layout.CityTypeRowView, citys.Where(c => c.ProId == m.ProId).ToList());
            adapter.ItemBound += ItemBound;
            lvCity.Adapter = adapter;
            this.viewFlipper.SetInAnimation(this, Resource.Animation.in_leftright);
            viewFlipper.SetOutAnimation(this, Resource.Animation.out_leftright);
            viewFlipper.ShowNext();
            btnLeft.SetBackgroundResource(Resource.Drawable.arrow_left);
        }

        private void CityClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var m = (lvCity.Adapter as ListAdapter<model.CityModel>)[e.Position];
            var i = new Intent(this, typeof(OtherAddressActivity));
            // Ids 5 through 371 send their own name as City. Other ids send a fixed City name
            // chosen by range, plus their own name as "quyu". For example, id 380 fails the 5 to
            // 371 test, falls in 372 to 389, and gets City 北京市 with quyu set to the entry's name.
            if (m.CityId > 4 && m.CityId < 372)
            {
                i.PutExtra("City", m.Name);
            }
            else
            {
                if (m.CityId == 1 || (m.CityId >= 372 && m.CityId < 390))
                {
                    i.PutExtra("City", "北京市");
                }
                if (m.CityId == 2 || (m.CityId >= 390 && m.CityId < 405))
                {
                    i.PutExtra("City", "天津市");
                }
                if (m.CityId == 3 || (m.CityId >= 405 && m.CityId < 421))
                {
                    i.PutExtra("City", "上海市");
                }
                if (m.CityId == 4 || (m.CityId >= 421 && m.CityId < 458))
                {
                    i.PutExtra("City", "重庆市");
                }
                i.PutExtra("quyu", m.Name);
            }

            StartActivityForResult(i, 0);
        }

        private void ItemBound(int position, ViewGroup v, model.CityModel m)
        {
            v.FindViewById<TextView>(Resource.Id.txtName).Text = m.Name;
        }

        protected override void OnBack()
        {
            // Child 1 is the city list, so going back from it reverses the slide and restores the
            // right arrow instead of leaving the screen.
            if (viewFlipper.DisplayedChild == 1)
            {
                btnLeft.SetBackgroundResource(Resource.Drawable.arrow_right);
                this.viewFlipper.SetInAnimation(this, Resource.Animation.in_rightleft);
                viewFlipper.SetOutAnimation(this, Resource.Animation.out_rightleft);
                viewFlipper.ShowPrevious();
                return;
            }

            base.OnBack();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                SetResult(Result.Ok, data);
                Finish();
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
