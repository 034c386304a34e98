// Stand-in for the Ajax library (namespace Ajax) that the pages use: no registry serves it, so this
// small replacement does what its callers need. RegisterTypeForAjax writes a JavaScript proxy
// (Ajax.<TypeName>.<Method>(args..., callback, onerror)) into the page; AjaxHandler, mapped in
// web.config, runs the [AjaxMethod] with the request's session and answers { value, error } in JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Compilation;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace Ajax
{
    public enum HttpSessionStateRequirement { None, Read, ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute() { }
        public AjaxMethodAttribute(HttpSessionStateRequirement requirement) { Requirement = requirement; }
        /// <summary>
        /// Requirement is stored but never read in this stub: AjaxHandler always implements
        /// IRequiresSessionState, so every method runs with read-write session state. Ajax.NET
        /// Professional instead gives a method only the session access its attribute asks for, with
        /// None meaning no session.
        /// </summary>
        public HttpSessionStateRequirement Requirement { get; private set; }
    }

    public static class Utility
    {
        const string Runtime = @"var Ajax = window.Ajax || {}; window.Ajax = Ajax;
Ajax.Utility = Ajax.Utility || { Async: true, Invoke: function (url, n, args) {
  var data = [], i, res = null, cb = args[n], onerror = args[n + 1];
  for (i = 0; i < n; i++) data.push(args[i] === undefined ? null : args[i]);
  var xhr = new XMLHttpRequest(), async = Ajax.Utility.Async && typeof cb == 'function';
  function done() {
    try { res = JSON.parse(xhr.responseText); } catch (e) { res = { value: null, error: { Message: xhr.status + ' ' + xhr.statusText } }; }
    try { if (typeof cb == 'function') cb(res); }
    finally { if (res.error && typeof onerror == 'function') onerror(res); }
  }
  xhr.open('POST', url, async);
  xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
  if (async) xhr.onreadystatechange = function () { if (xhr.readyState == 4) done(); };
  xhr.send(JSON.stringify(data));
  if (!async) done();
  return res;
} };
";

        public static void RegisterTypeForAjax(Type t)
        {
            Page page = HttpContext.Current == null ? null : HttpContext.Current.Handler as Page;
            if (page == null) return;
            string url = VirtualPathUtility.ToAbsolute("~/ajax.axd") + "?type=" + HttpUtility.UrlEncode(t.FullName) + "&method=";
            StringBuilder sb = new StringBuilder("Ajax." + t.Name + " = {");
            foreach (MethodInfo m in AjaxMethods(t))
            {
                int n = m.GetParameters().Length;
                sb.Append("\n  " + m.Name + ": function () { return Ajax.Utility.Invoke('" + url + m.Name + "', " + n + ", arguments); },");
            }
            sb.Append("\n};\n");
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "Ajax.Utility", Runtime, true);
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "Ajax." + t.FullName, sb.ToString(), true);
        }

        internal static IEnumerable<MethodInfo> AjaxMethods(Type t)
        {
            return t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true));
        }
    }

    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            JavaScriptSerializer json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            object value = null, error = null;
            try
            {
                string typeName = context.Request.QueryString["type"], methodName = context.Request.QueryString["method"];
                Type t = BuildManager.GetType(typeName, false)
                    ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName, false)).FirstOrDefault(x => x != null);
                MethodInfo m = t == null ? null : Utility.AjaxMethods(t).FirstOrDefault(x => x.Name == methodName);
                if (m == null) throw new HttpException(404, "No Ajax method " + typeName + "." + methodName);
                string body;
                using (StreamReader r = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                object[] given = (json.DeserializeObject(body == "" ? "[]" : body) as object[]) ?? new object[0];
                ParameterInfo[] ps = m.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    args[i] = Convert(i < given.Length ? given[i] : null, ps[i].ParameterType);
                object target = m.IsStatic ? null : Activator.CreateInstance(t);
                value = ToJson(m.Invoke(target, args));
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                error = new Dictionary<string, object> { { "Message", ex.Message }, { "Type", ex.GetType().FullName } };
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(json.Serialize(new Dictionary<string, object> { { "value", value }, { "error", error } }));
        }

        static object Convert(object v, Type type)
        {
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                object[] items = v == null ? new object[0] : (v as object[] ?? new[] { v });
                Array a = Array.CreateInstance(e, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], e), i);
                return a;
            }
            if (v == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(char)) { string s = v.ToString(); return s.Length > 0 ? s[0] : '\0'; }
            if (type == typeof(bool) && v is string) return bool.Parse((string)v);
            return System.Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        static object ToJson(object v)
        {
            DataSet ds = v as DataSet;
            if (ds != null)
                return new Dictionary<string, object> { { "Tables", ds.Tables.Cast<DataTable>().Select(TableToJson).ToArray() } };
            return v is DataTable ? TableToJson((DataTable)v) : v;
        }

        static object TableToJson(DataTable t)
        {
            return new Dictionary<string, object> { { "Rows", t.Rows.Cast<DataRow>().Select(r =>
                t.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c] == DBNull.Value ? null : r[c])).ToArray() } };
        }
    }
}
