namespace SISMobileAndroid {
    /// <summary>
    ///  Pomocná třída, kterou vygenerovala služba apt.aapt.
    ///  Tento soubor neměňte ručně.
    /// 
    ///  Tento soubor je podkladový stav dočasného dočasného souboru Razor, Xamarin nebo nativního projektu systému Android  <br />
    ///   <br />
    ///  Vysvětlení obojího najdete v <a href="https://devblogs.microsoft.com/xamarin/improvements-designer-classes/#how-we-do-it">našem blogu webu</a>.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.1.99.62")]
    public partial class Resource {
        
        public partial class Style {
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
    }
}
