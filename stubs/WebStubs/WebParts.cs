// Stand-in for the web parts framework (Microsoft.Web.Preview.UI.Controls.WebParts, ASP.NET Futures),
// which no package registry here serves, together with the System.Web.UI.WebControls.WebParts pieces
// that Mono's System.Web lacks: only the members the site calls. A zone wraps each control of its
// ZoneTemplate in a GenericWebPart with ID "gwp" + the control's ID. The manager keeps the layout
// (zone and order of each part) and the display mode across postbacks; in Design mode the browser
// drags a part onto a zone and posts "Drag:<part>:<zone>:<index>" back to the manager. The controls
// stay where the template put them, so their view state is kept; each zone renders the parts laid in it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace System.Web.UI.WebControls.WebParts
{
    public class WebPartDisplayMode
    {
        public WebPartDisplayMode(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class WebPartDisplayModeCollection : Collection<WebPartDisplayMode>
    {
        public WebPartDisplayMode this[string modeName]
        {
            get { return this.FirstOrDefault(modo => modo.Name == modeName); }
        }
    }

    public class GenericWebPart : WebPart
    {
        public GenericWebPart(Control childControl)
        {
            ID = "gwp" + childControl.ID;
            ChildControl = childControl;
            // Mono's Part hides Controls behind a collection of its own, outside the control tree.
            ((Control)this).Controls.Add(childControl);
        }

        public Control ChildControl { get; private set; }

        protected override void Render(HtmlTextWriter writer)
        {
            var gestor = Microsoft.Web.Preview.UI.Controls.WebParts.WebPartManager.GetCurrentWebPartManager(Page);
            bool diseño = gestor.DisplayMode == Microsoft.Web.Preview.UI.Controls.WebParts.WebPartManager.DesignDisplayMode;
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (diseño)
            {
                writer.AddAttribute("data-webpart", ID);
                writer.AddAttribute("draggable", "true");
                writer.AddAttribute("ondragstart", "event.dataTransfer.setData('text', '" + ID + "')");
                writer.AddStyleAttribute("border", "1px dashed #999");
                writer.AddStyleAttribute("margin", "2px");
                writer.AddStyleAttribute("cursor", "move");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (diseño)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.B);
                writer.WriteEncodedText(ChildControl.ID);
                writer.RenderEndTag();
                writer.WriteBreak();
            }
            RenderChildren(writer);
            writer.RenderEndTag();
        }
    }

    public static class WebPartZoneExtensions
    {
        extension(WebPart part)
        {
            public Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone Zone
            {
                get { return Microsoft.Web.Preview.UI.Controls.WebParts.WebPartManager.GetCurrentWebPartManager(part.Page).GetZone(part); }
            }
        }
    }
}

namespace Microsoft.Web.Preview.UI.Controls.WebParts
{
    public class WebPartManager : Control, IPostBackEventHandler
    {
        public static readonly WebPartDisplayMode BrowseDisplayMode = new WebPartDisplayMode("Browse");
        public static readonly WebPartDisplayMode DesignDisplayMode = new WebPartDisplayMode("Design");

        /// <summary>
        /// Browse and Design are always both offered, while ASP.NET's manager also has Edit,
        /// Catalog and Connect modes and lists only those that the zones on the page can support.
        /// </summary>
        readonly WebPartDisplayModeCollection modos = new WebPartDisplayModeCollection { BrowseDisplayMode, DesignDisplayMode };

        const string Script =
            "function WebPartSoltar(e, zona, gestor, idZona) {\n" +
            "  e.preventDefault();\n" +
            "  var parte = e.dataTransfer.getData('text'), indice = 0;\n" +
            "  var partes = zona.querySelectorAll('[data-webpart]');\n" +
            "  for (var i = 0; i < partes.length; i++) {\n" +
            "    var r = partes[i].getBoundingClientRect();\n" +
            "    if (partes[i].getAttribute('data-webpart') != parte && r.top + r.height / 2 < e.clientY) indice++;\n" +
            "  }\n" +
            "  __doPostBack(gestor, 'Drag:' + parte + ':' + idZona + ':' + indice);\n" +
            "}\n";

        public static WebPartManager GetCurrentWebPartManager(Page page)
        {
            return (WebPartManager)page.Items[typeof(WebPartManager)];
        }

        public WebPartDisplayModeCollection SupportedDisplayModes
        {
            get { return modos; }
        }

        public WebPartDisplayMode DisplayMode
        {
            get { return modos[(string)ViewState["DisplayMode"] ?? BrowseDisplayMode.Name]; }
            set { ViewState["DisplayMode"] = value.Name; }
        }

        // Every part, zone by zone in the order of the zones on the page, each zone's parts in their order.
        public ReadOnlyCollection<WebPart> WebParts
        {
            get { return Zonas().SelectMany(PartsIn).ToList().AsReadOnly(); }
        }

        public WebPartZone GetZone(WebPart part)
        {
            string zona = Disposicion().First(par => par[0] == part.ID)[1];
            return Zonas().First(z => z.ID == zona);
        }

        public IEnumerable<WebPart> PartsIn(WebPartZone zone)
        {
            var partes = Zonas().SelectMany(z => z.Controls.OfType<WebPart>()).ToList();
            return Disposicion().Where(par => par[1] == zone.ID).Select(par => partes.First(p => p.ID == par[0]));
        }

        // Moves a part to position index among the parts of a zone.
        public void MoveWebPart(string partId, string zoneId, int index)
        {
            var disposicion = Disposicion();
            var par = disposicion.FirstOrDefault(p => p[0] == partId);
            if (par == null || !Zonas().Any(z => z.ID == zoneId))
                return;
            disposicion.Remove(par);
            par[1] = zoneId;
            var enZona = disposicion.Where(p => p[1] == zoneId).ToList();
            int posicion = index < enZona.Count ? disposicion.IndexOf(enZona[Math.Max(index, 0)])
                : enZona.Count > 0 ? disposicion.IndexOf(enZona[enZona.Count - 1]) + 1 : disposicion.Count;
            disposicion.Insert(posicion, par);
            ViewState["Layout"] = string.Join(";", disposicion.Select(p => p[0] + ":" + p[1]));
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            string[] partes = (eventArgument ?? "").Split(':');
            int indice;
            if (DisplayMode == DesignDisplayMode && partes.Length == 4 && partes[0] == "Drag" && int.TryParse(partes[3], out indice))
                MoveWebPart(partes[1], partes[2], indice);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.Items[typeof(WebPartManager)] = this;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.GetPostBackEventReference(this, "");
            Page.ClientScript.RegisterClientScriptBlock(typeof(WebPartManager), "WebPartSoltar", Script, true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.RenderEndTag();
        }

        List<WebPartZone> Zonas()
        {
            var zonas = new List<WebPartZone>();
            BuscarZonas(Page, zonas);
            return zonas;
        }

        static void BuscarZonas(Control control, List<WebPartZone> zonas)
        {
            foreach (Control hijo in control.Controls)
            {
                if (hijo is WebPartZone)
                    zonas.Add((WebPartZone)hijo);
                BuscarZonas(hijo, zonas);
            }
        }

        // Pairs {part ID, zone ID} in layout order: the stored layout, else each part in its own zone.
        List<string[]> Disposicion()
        {
            // The layout lives only in view state, so a fresh request starts again from each part
            // in the zone that holds it; ASP.NET's manager instead keeps the layout per user
            // through personalization.
            string guardada = (string)ViewState["Layout"];
            if (guardada != null)
                return guardada.Split(';').Select(p => p.Split(':')).ToList();
            return Zonas().SelectMany(z => z.Controls.OfType<WebPart>().Select(p => new[] { p.ID, z.ID })).ToList();
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class WebPartZone : WebControl
    {
        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ZoneTemplate { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (ZoneTemplate == null)
                return;
            var plantilla = new Control();
            ZoneTemplate.InstantiateIn(plantilla);
            foreach (Control control in plantilla.Controls.Cast<Control>().ToList())
                if (control.ID != null)
                    Controls.Add(new GenericWebPart(control));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            var gestor = WebPartManager.GetCurrentWebPartManager(Page);
            if (gestor.DisplayMode == WebPartManager.DesignDisplayMode)
            {
                writer.AddAttribute("ondragover", "event.preventDefault()");
                writer.AddAttribute("ondrop", "WebPartSoltar(event, this, '" + gestor.UniqueID + "', '" + ID + "')");
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (WebPart part in WebPartManager.GetCurrentWebPartManager(Page).PartsIn(this))
                part.RenderControl(writer);
        }
    }
}
