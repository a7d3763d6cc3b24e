/*
 * Keeps the signed-in member's data and a few app settings in the private "Shared" preferences
 * file, exposed as static properties. Each getter reads its key with a fixed default (1 for Id and
 * reputation, 0 for Type, null for strings). Each setter opens an editor, writes one key and calls
 * Commit, which writes synchronously. The preferences object is fetched once from
 * Application.Context when the class is first used.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Park.Droid
{
    /// <summary>
    /// 共享数据类
    /// </summary>
    public static class Shared
    {
        private static ISharedPreferences sp = Application.Context.GetSharedPreferences("Shared", FileCreationMode.Private);
        /// <summary>
        /// 会员ID
        /// </summary>
        public static int Id
        {
            // With no stored value this yields 1, not 0.
            get { return sp.GetInt("Id", 1); }

            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutInt("Id", value);
                // Commit blocks until the write finishes and returns a success flag, which is
                // ignored here.
                editor.Commit();
            }
        }

        /// <summary>
        /// 会员手机号
        /// </summary>
        public static string Mobile
        {
            // Null until a mobile number has been stored.
            get { return sp.GetString("Mobile",null); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutString("Mobile", value);
                editor.Commit();
            }
        }

        /// <summary>
        /// 会员等级
        /// </summary>
        public static int? reputation
        {
            // GetInt always returns a number, so this nullable getter never yields null; the
            // default is 1.
            get { return sp.GetInt("reputation" ,1); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                // value.Value throws InvalidOperationException when null is assigned, so the key
                // cannot be cleared this way.
                editor.PutInt("reputation", value.Value);
                editor.Commit();
            }
        }

        public static string IsSetProvince
        {
            get { return sp.GetString("IsSetProvince",null); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutString("IsSetProvince", value);
                editor.Commit();
            }
        }

        public static string Gender
        {
            get { return sp.GetString("Gender",null); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutString("Gender", value);
                editor.Commit();
            }
        }

        public static string ToPage
        {
            get { return sp.GetString("ToPage",null); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutString("ToPage", value);
                editor.Commit();
            }
        }

        /// <summary>
        /// 会员真实姓名
        /// </summary>
        public static string UName
        {
            get { return sp.GetString("UName", null); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutString("UName", value);
                editor.Commit();
            }
        }

        
        public static string MyLocation
        {
            get { return sp.GetString("MyLocation", null); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutString("MyLocation", value);
                editor.Commit();
            }
        }

        public static UserType Type
        {
            // The stored int is cast straight to UserType, giving 0 when unset; an int with no
            // matching member still casts without error.
            get { return (UserType)sp.GetInt("Type",0); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutInt("Type", (int)value);
                editor.Commit();
            }
        }

        public static string MyCity
        {
            get { return sp.GetString("MyCity", null); }
            set
            {
                ISharedPreferencesEditor editor = sp.Edit();
                editor.PutString("MyCity", value);
                editor.Commit();
            }
        }
    }
}
