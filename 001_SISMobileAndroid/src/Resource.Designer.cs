#pragma warning disable 1591

namespace SISMobileAndroid
{
    /// <summary>
    ///  Pomocná třída, kterou vygenerovala služba apt.aapt.
    ///  Tento soubor neměňte ručně.
    /// 
    ///  Tento soubor je podkladový stav dočasného dočasného souboru Razor, Xamarin nebo nativního projektu systému Android  <br />
    ///   <br />
    ///  Vysvětlení obojího najdete v <a href="https://devblogs.microsoft.com/xamarin/improvements-designer-classes/#how-we-do-it">našem blogu webu</a>.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.1.99.62")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public class Color
		{
			public const int android_blue = 2131099648;
			public const int android_green = 2131099649;
			public const int android_orange_light = 2131099650;
			public const int android_red_light = 2131099651;
			public const int color1 = 2131099652;
			public const int color2 = 2131099653;
			public const int color3 = 2131099654;
			public const int colorAccent = 2131099655;
			public const int colorBoja1 = 2131099656;
			public const int colorPrimary = 2131099657;
			public const int colorPrimaryDark = 2131099658;
			public const int colorPrimaryLight = 2131099659;
			public const int colorWhite = 2131099660;
			public const int colorWhiteSmokePrimary = 2131099661;
			public const int CvijetLjubicasta = 2131099662;
			public const int mtrl_snackbar_background_color = 2131099663;
			public const int primarna = 2131099664;
			public const int SpanYellow = 2131099665;
			public const int spinerColor1 = 2131099666;
			public const int spinerColor2 = 2131099667;
			public const int spinerColor4 = 2131099668;
			public const int Zelena = 2131099669;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
		}

		public class Drawable
		{
			public const int arrow_back_white = 2131165184;
			public const int avatar_default = 2131165185;
			public const int backmenuwhite = 2131165186;
			public const int botun_zaokruzen_siva_tamna = 2131165187;
			public const int disabled_tag_1dp = 2131165188;
			public const int gridLayout_style = 2131165189;
			public const int ic_action_nazad = 2131165190;
			public const int ic_back = 2131165191;
			public const int ic_hamburger = 2131165192;
			public const int ic_siva_tacka = 2131165193;
			public const int icon = 2131165194;
			public const int icon_default_avatar = 2131165195;
			public const int iconandroid = 2131165196;
			public const int ocjena_cetiri2 = 2131165197;
			public const int ocjena_dva2 = 2131165198;
			public const int ocjena_jedan2 = 2131165199;
			public const int ocjena_mv2 = 2131165200;
			public const int ocjena_pet2 = 2131165201;
			public const int ocjena_tri2 = 2131165202;
			public const int ok_tag_1dp = 2131165203;
			public const int schoolicon = 2131165204;
			public const int shape_dobro = 2131165205;
			public const int shape_lose = 2131165206;
			public const int shape_primjerno = 2131165207;
			public const int shape_vrlo_dobro = 2131165208;
			public const int shape_zadovoljava = 2131165209;
			public const int shapeOcjenaBlue = 2131165210;
			public const int shapeOcjenaDarkRed = 2131165211;
			public const int shapeOcjenaGreen = 2131165212;
			public const int shapeOcjenaLime = 2131165213;
			public const int shapeOcjenaOrange = 2131165214;
			public const int shapeOcjenaRed = 2131165215;
			public const int style_za_odabrani_gridLayout = 2131165216;
			public const int unset_tag_1dp = 2131165217;
			public const int wrong_tag_1dp = 2131165218;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
		}

		public class Id
		{
			public const int aktivniCasDatumTxt = 2131296256;
			public const int aktivniCasNastavniDanTxt = 2131296257;
			public const int aktivniCasRedniBrojTxt = 2131296258;
			public const int aktivniCasVrijemeTxt = 2131296259;
			public const int aktivnost_posljednjeAktivnosti = 2131296260;
			public const int alertTitle = 2131296261;
			public const int aritmetickaSredinaTextView = 2131296262;
			public const int avatarImage = 2131296263;
			public const int azurirajRoditeljskiDatum = 2131296264;
			public const int azurirajRoditeljskiMjesto = 2131296265;
			public const int azurirajRoditeljskiNaziv = 2131296266;
			public const int azurirajRoditeljskiPriprema = 2131296267;
			public const int azurirajRoditeljskiStatus = 2131296268;
			public const int azurirajRoditeljskiUcenici = 2131296269;
			public const int azurirajRoditeljskiVrijemeDo = 2131296270;
			public const int azurirajRoditeljskiVrijemeOd = 2131296271;
			public const int azurirajRoditeljskiZapisnik = 2131296272;
			public const int btnDodajMetodskuJedinicu = 2131296273;
			public const int btnPrikazi = 2131296274;
			public const int calendarHolder = 2131296275;
			public const int casoviFragmentLoader = 2131296276;
			public const int casoviLinearLayout = 2131296277;
			public const int casoviListView = 2131296278;
			public const int casRealizovanLayout = 2131296279;
			public const int cetiriToggleButton = 2131296280;
			public const int checkLjetnjegRasporedaTextview = 2131296281;
			public const int content_frame = 2131296282;
			public const int contentFrame = 2131296283;
			public const int danasFrame = 2131296284;
			public const int danasListView = 2131296285;
			public const int danLayout = 2131296286;
			public const int datum = 2131296287;
			public const int datum_editText = 2131296288;
			public const int datum_expanded_listview = 2131296289;
			public const int datum_posljednjeAktivnosti = 2131296290;
			public const int datum_tv = 2131296291;
			public const int datumIzvodjenja = 2131296292;
			public const int datumOcjeneText = 2131296293;
			public const int datumText = 2131296294;
			public const int desniCasBtn = 2131296295;
			public const int dialog_Title = 2131296296;
			public const int dobrodosli = 2131296297;
			public const int dodajBtn = 2131296298;
			public const int dodajRoditeljskiBtn = 2131296299;
			public const int drawer_layout = 2131296300;
			public const int drugiPartial = 2131296301;
			public const int drugoPolugodisteToggleBtn = 2131296302;
			public const int dvaToggleButton = 2131296303;
			public const int dvijeSedmiceDatum = 2131296304;
			public const int dvijeSedmiceDesnoBtn = 2131296305;
			public const int dvijeSedmiceFrame = 2131296306;
			public const int dvijeSedmiceLijevoBtn = 2131296307;
			public const int editTextBrojMobitela = 2131296308;
			public const int editTextEmail = 2131296309;
			public const int editTextIme = 2131296310;
			public const int editTextKorisnickoIme = 2131296311;
			public const int editTextLozinka = 2131296312;
			public const int editTextPotvrdiLozinku = 2131296313;
			public const int eID = 2131296314;
			public const int expand_parent_textview = 2131296315;
			public const int expand_parent_textview_obavjestenja = 2131296316;
			public const int expandableListView = 2131296317;
			public const int fragment_container = 2131296318;
			public const int gridView = 2131296319;
			public const int homeFrameLayout = 2131296320;
			public const int imePrezime_posljednjeAktivnosti = 2131296321;
			public const int imePrezimeUcenika = 2131296322;
			public const int imgKomentar = 2131296323;
			public const int imgProfile = 2131296324;
			public const int informacije_listView = 2131296325;
			public const int informacijeLista = 2131296326;
			public const int izborSkole_nastavi_btn = 2131296327;
			public const int izborSkole_spinner = 2131296328;
			public const int izmjena_button = 2131296329;
			public const int izmjenaBtn = 2131296330;
			public const int izostankiRazrednikListView = 2131296331;
			public const int jedanToggleButton = 2131296332;
			public const int jeziciSpinnerPostavke = 2131296333;
			public const int komentar = 2131296334;
			public const int komentarcontent = 2131296335;
			public const int komentarFrame = 2131296336;
			public const int komentarText = 2131296337;
			public const int koniIzgubili_posljednjeAktivnosti = 2131296338;
			public const int korisnici_list = 2131296339;
			public const int korisnickoImeEditText = 2131296340;
			public const int kreirajRoditeljaBtn = 2131296341;
			public const int lblDatum = 2131296342;
			public const int lblGrupa = 2131296343;
			public const int lblJednaOcjena = 2131296344;
			public const int lblModulOcjene = 2131296345;
			public const int lblOdjeljenje = 2131296346;
			public const int lblOpis = 2131296347;
			public const int lblPredmet = 2131296348;
			public const int lblSvrhaPredmeta = 2131296349;
			public const int lblUcenik = 2131296350;
			public const int lblVrijeme = 2131296351;
			public const int lijeviCasBtn = 2131296352;
			public const int linear_layout_izostanci = 2131296353;
			public const int listaPostavki = 2131296354;
			public const int listaucenika_listView = 2131296355;
			public const int ListItem_Datetimecreated = 2131296356;
			public const int ListItem_Image = 2131296357;
			public const int ListItem_ImePrezime = 2131296358;
			public const int ListItem_Izostanci = 2131296359;
			public const int listitem_layout_main_chat_right = 2131296360;
			public const int ListItem_Subtitle = 2131296361;
			public const int ListItem_Title = 2131296362;
			public const int ll_itemOcjene_lista_ocjena = 2131296363;
			public const int loader = 2131296364;
			public const int lozinkaEditText = 2131296365;
			public const int menu_vladanje = 2131296366;
			public const int mjesto_editText = 2131296367;
			public const int mstrname = 2131296368;
			public const int my_toolbar = 2131296369;
			public const int mytoolbar = 2131296370;
			public const int nadolazeceAktivnostiFrame = 2131296371;
			public const int nadolazeceAktivnostiListView = 2131296372;
			public const int nastaviBtn = 2131296373;
			public const int nastavnaCjelinaSpinner = 2131296374;
			public const int Nastavnik = 2131296375;
			public const int nav_header_email = 2131296376;
			public const int nav_header_ime = 2131296377;
			public const int nav_header_skola_ime = 2131296378;
			public const int nav_item_izbor_skole = 2131296379;
			public const int nav_item_odjava = 2131296380;
			public const int nav_item_odjeljenja = 2131296381;
			public const int nav_item_pomoc = 2131296382;
			public const int nav_item_postavke = 2131296383;
			public const int nav_item_razrednik = 2131296384;
			public const int nav_nastavnik_group = 2131296385;
			public const int nav_view = 2131296386;
			public const int navigation = 2131296387;
			public const int navigation_absence = 2131296388;
			public const int navigation_behaviour = 2131296389;
			public const int navigation_calendar = 2131296390;
			public const int navigation_classes = 2131296391;
			public const int navigation_dashboard = 2131296392;
			public const int navigation_grades = 2131296393;
			public const int navigation_messages = 2131296394;
			public const int naziv = 2131296395;
			public const int naziv_editText = 2131296396;
			public const int nazivKantona = 2131296397;
			public const int nazivMetodskeJedinice = 2131296398;
			public const int nazivprofesorice = 2131296399;
			public const int nazivUcenika = 2131296400;
			public const int NemaIzostanakaText = 2131296401;
			public const int nemaOcjenaText = 2131296402;
			public const int NemaPoruka = 2131296403;
			public const int nemateCasovaText = 2131296404;
			public const int neopravdan_btn = 2131296405;
			public const int neopravdaniCasovi = 2131296406;
			public const int notifCount = 2131296407;
			public const int notifCountNazad = 2131296408;
			public const int notifikacijeBtn = 2131296409;
			public const int notifikacijeBtnNazad = 2131296410;
			public const int notifikacijeLayout = 2131296411;
			public const int novacSifra_tecajnaLista = 2131296412;
			public const int novaPoruka = 2131296413;
			public const int obavjestenjaFrame = 2131296414;
			public const int obavjestenjaList = 2131296415;
			public const int ocjenaModul = 2131296416;
			public const int ocjenaModuluLable = 2131296417;
			public const int ocjene_scrollview = 2131296418;
			public const int ocjeneLayout = 2131296419;
			public const int ocjeneLista = 2131296420;
			public const int ocjeneListView = 2131296421;
			public const int odabirMetodskeJedinice = 2131296422;
			public const int odabraniDanDanas = 2131296423;
			public const int odabraniDanDatum = 2131296424;
			public const int odabraniUcenici = 2131296425;
			public const int odabraniUcenik = 2131296426;
			public const int odjeljenjaBtnLayout = 2131296427;
			public const int odjeljenjaListView = 2131296428;
			public const int odrzanLayout = 2131296429;
			public const int odrziCasBtn = 2131296430;
			public const int odsutanBtn = 2131296431;
			public const int opisnaOcjenaCheckbox = 2131296432;
			public const int opisnaOcjenaText = 2131296433;
			public const int opravdan_btn = 2131296434;
			public const int opravdaniCasovi = 2131296435;
			public const int ostali_izostanici_tv = 2131296436;
			public const int petToggleButton = 2131296437;
			public const int pisi = 2131296438;
			public const int pocetnaProvjeraCheckbox = 2131296439;
			public const int Poruke = 2131296440;
			public const int poruke_list = 2131296441;
			public const int posalji_btn = 2131296442;
			public const int posljednjeAktivnostiFrame = 2131296443;
			public const int posljednjeAktivnostiList = 2131296444;
			public const int predmet = 2131296445;
			public const int predmet_danas = 2131296446;
			public const int predmet_tv = 2131296447;
			public const int preporucenaMetodskaJedTw = 2131296448;
			public const int pretraga = 2131296449;
			public const int pretraga_clear = 2131296450;
			public const int pretragaClear = 2131296451;
			public const int prijavaBtn = 2131296452;
			public const int priprema_editText = 2131296453;
			public const int PrisustvoListView = 2131296454;
			public const int prisutanBtn = 2131296455;
			public const int priusustvaList = 2131296456;
			public const int profesorFrame = 2131296457;
			public const int prosjekOcjena = 2131296458;
			public const int prosjekOcjenaText = 2131296459;
			public const int provjeraBtn = 2131296460;
			public const int prviPartial = 2131296461;
			public const int prvoPolugodisteToggleBtn = 2131296462;
			public const int radio_group = 2131296463;
			public const int radioButtonOdsutni = 2131296464;
			public const int radioButtonPrisutni = 2131296465;
			public const int razlog_izostanka_spinner = 2131296466;
			public const int Razrednik = 2131296467;
			public const int razredUcenika = 2131296468;
			public const int realizacijaCasaLayout = 2131296469;
			public const int registracijaBtn = 2131296470;
			public const int relativelayout_content = 2131296471;
			public const int roditeljski_listView = 2131296472;
			public const int roditeljskiDatumBroj = 2131296473;
			public const int roditeljskiIzmjenaBtn = 2131296474;
			public const int roditeljskiLokacija = 2131296475;
			public const int roditeljskiNaziv = 2131296476;
			public const int roditeljskiStatus = 2131296477;
			public const int sadrzaj = 2131296478;
			public const int sadrzaj_obavjestenja = 2131296479;
			public const int scroll_view = 2131296480;
			public const int scrollView1 = 2131296481;
			public const int sisKod = 2131296482;
			public const int skolaUcenika = 2131296483;
			public const int slika = 2131296484;
			public const int slika_korisnika = 2131296485;
			public const int slikaUcenika = 2131296486;
			public const int smjerCasaTw = 2131296487;
			public const int spinner = 2131296488;
			public const int spinnerVrstaOcjene = 2131296489;
			public const int status_edText = 2131296490;
			public const int statusRoditeljskogLayout = 2131296491;
			public const int surfaceView = 2131296492;
			public const int svi_izostanci_dana_checkbox = 2131296493;
			public const int swipe_container = 2131296494;
			public const int swiperefresh = 2131296495;
			public const int swipeRefreshLayout = 2131296496;
			public const int swipeRefreshLayout1 = 2131296497;
			public const int tab_layout = 2131296498;
			public const int tableRowDani = 2131296499;
			public const int tabs = 2131296500;
			public const int tag = 2131296501;
			public const int tcv_Korisnik = 2131296502;
			public const int tekstProba = 2131296503;
			public const int telefon_tecajnaLista = 2131296504;
			public const int textViewExpListVeza = 2131296505;
			public const int textViewPotvrdiLoznuk = 2131296506;
			public const int titleText = 2131296507;
			public const int toolbar = 2131296508;
			public const int toolbarNazad = 2131296509;
			public const int trecePartial = 2131296510;
			public const int triToggleButton = 2131296511;
			public const int tvp_Poruka = 2131296512;
			public const int txt_itemCas_odjeljenje = 2131296513;
			public const int txt_itemCas_predmet = 2131296514;
			public const int txt_itemCas_Vrijeme = 2131296515;
			public const int txt_itemNaktivnost_dan = 2131296516;
			public const int txt_itemNaktivnost_mjesec = 2131296517;
			public const int txt_itemNaktivnost_mjesto = 2131296518;
			public const int txt_itemNaktivnost_naslov = 2131296519;
			public const int txt_itemNaktivnost_Vrijeme = 2131296520;
			public const int txt_itemNaktivnost_vrsta = 2131296521;
			public const int txt_itemObavjestenje_datum = 2131296522;
			public const int txt_itemObavjestenje_naslov = 2131296523;
			public const int txt_itemOcjene_predmet = 2131296524;
			public const int txt_itemOcjene_slovo1 = 2131296525;
			public const int txt_itemOcjene_slovo2 = 2131296526;
			public const int txt_itemOcjene_slovo3 = 2131296527;
			public const int txt_itemOcjene_zakljucna = 2131296528;
			public const int txt_itemOcjenePredmeta_datum = 2131296529;
			public const int txt_itemOcjenePredmeta_komentar = 2131296530;
			public const int txt_itemOcjenePredmeta_modul = 2131296531;
			public const int txt_itemOcjenePredmeta_ocjena = 2131296532;
			public const int txt_itemOcjenePredmeta_opis = 2131296533;
			public const int txtIme = 2131296534;
			public const int txtUkupnoIzostanaka = 2131296535;
			public const int txtUkupnoNeopravdanih = 2131296536;
			public const int txtUkupnoOpravdanih = 2131296537;
			public const int txtVladanje = 2131296538;
			public const int ucenici_lista = 2131296539;
			public const int uceniciListaOcjene = 2131296540;
			public const int uceniciSpinner = 2131296541;
			public const int ucenikText = 2131296542;
			public const int ukupnoIzostanaka = 2131296543;
			public const int unesi_korisnika_text = 2131296544;
			public const int unesiOcjenuBtn = 2131296545;
			public const int unesiPrisustvoBtn = 2131296546;
			public const int uslovi_text = 2131296547;
			public const int verzija_text = 2131296548;
			public const int viewpager = 2131296549;
			public const int viseOpcijaBtn = 2131296550;
			public const int vladanjeSpinner = 2131296551;
			public const int vladanjeStatus = 2131296552;
			public const int vrijeme_do_editText = 2131296553;
			public const int vrijeme_od_editText = 2131296554;
			public const int vrijemeOdDo_danas = 2131296555;
			public const int vrsta_tecajnaLista = 2131296556;
			public const int webView = 2131296557;
			public const int zapisnik_editText = 2131296558;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public class Layout
		{
			public const int abc_action_bar_title_item = 2131558400;
			public const int abc_action_bar_up_container = 2131558401;
			public const int abc_action_menu_item_layout = 2131558402;
			public const int abc_action_menu_layout = 2131558403;
			public const int abc_action_mode_bar = 2131558404;
			public const int abc_action_mode_close_item_material = 2131558405;
			public const int abc_activity_chooser_view = 2131558406;
			public const int abc_activity_chooser_view_list_item = 2131558407;
			public const int abc_alert_dialog_button_bar_material = 2131558408;
			public const int abc_alert_dialog_material = 2131558409;
			public const int abc_alert_dialog_title_material = 2131558410;
			public const int abc_cascading_menu_item_layout = 2131558411;
			public const int abc_dialog_title_material = 2131558412;
			public const int abc_expanded_menu_layout = 2131558413;
			public const int abc_list_menu_item_checkbox = 2131558414;
			public const int abc_list_menu_item_icon = 2131558415;
			public const int abc_list_menu_item_layout = 2131558416;
			public const int abc_list_menu_item_radio = 2131558417;
			public const int abc_popup_menu_header_item_layout = 2131558418;
			public const int abc_popup_menu_item_layout = 2131558419;
			public const int abc_screen_content_include = 2131558420;
			public const int abc_screen_simple = 2131558421;
			public const int abc_screen_simple_overlay_action_mode = 2131558422;
			public const int abc_screen_toolbar = 2131558423;
			public const int abc_search_dropdown_item_icons_2line = 2131558424;
			public const int abc_search_view = 2131558425;
			public const int abc_select_dialog_material = 2131558426;
			public const int abc_tooltip = 2131558427;
			public const int activity_azuriraj_roditeljski = 2131558555;
			public const int activity_kantoni = 2131558556;
			public const int activity_main = 2131558428;
			public const int activity_notifikacije = 2131558557;
			public const int activity_registracija = 2131558558;
			public const int activity_registracija_roditelja = 2131558559;
			public const int alert_dodajMetodskuJedinicu = 2131558560;
			public const int BottomTabLayout = 2131558429;
			public const int browser_actions_context_menu_page = 2131558430;
			public const int browser_actions_context_menu_row = 2131558431;
			public const int cas_item_prisustvo = 2131558561;
			public const int casovi_fragment = 2131558432;
			public const int casovi_list_item = 2131558433;
			public const int chat_fragment = 2131558434;
			public const int chat_poslana_list_item = 2131558435;
			public const int chat_primljena_list_item = 2131558436;
			public const int customize_informacije_dialog_item = 2131558562;
			public const int danas_list_item = 2131558437;
			public const int dashboard = 2131558563;
			public const int dashboard_fragment = 2131558438;
			public const int design_bottom_navigation_item = 2131558439;
			public const int design_bottom_sheet_dialog = 2131558440;
			public const int design_layout_snackbar = 2131558441;
			public const int design_layout_snackbar_include = 2131558442;
			public const int design_layout_tab_icon = 2131558443;
			public const int design_layout_tab_text = 2131558444;
			public const int design_menu_item_action_area = 2131558445;
			public const int design_navigation_item = 2131558446;
			public const int design_navigation_item_header = 2131558447;
			public const int design_navigation_item_separator = 2131558448;
			public const int design_navigation_item_subheader = 2131558449;
			public const int design_navigation_menu = 2131558450;
			public const int design_navigation_menu_item = 2131558451;
			public const int design_text_input_password_icon = 2131558452;
			public const int dialog_izostanak_obrada = 2131558564;
			public const int dialog_ocjena_vladanja = 2131558565;
			public const int dialog_unos_informacija = 2131558566;
			public const int dodavanje_informacija_dialog = 2131558453;
			public const int dodavanje_metodske_jedinice_dialog = 2131558454;
			public const int dodavanje_ocjene_dialog = 2131558455;
			public const int dodavanje_roditeljskog_dialog = 2131558456;
			public const int dvije_sedmice_grid_item = 2131558457;
			public const int FlyoutContent = 2131558458;
			public const int fragment_chat = 2131558567;
			public const int fragment_kalendar = 2131558568;
			public const int fragment_nastavnik_casovi = 2131558569;
			public const int fragment_nastavnik_ocjene = 2131558570;
			public const int fragment_nova_poruka = 2131558571;
			public const int fragment_odjeljenje_ucenik_item = 2131558572;
			public const int fragment_razrednik = 2131558573;
			public const int fragment_roditeljski_sastanci = 2131558574;
			public const int fragment_ucenici = 2131558575;
			public const int informacije_item = 2131558576;
			public const int informacije_list_item = 2131558459;
			public const int informacije_ucenika_list_item = 2131558460;
			public const int item_cas_prisustvo = 2131558577;
			public const int izbor_skole_layout = 2131558461;
			public const int IzborSkole = 2131558578;
			public const int izmjena_vladanja_dialog = 2131558462;
			public const int izostanak_cas_list_item = 2131558463;
			public const int izostanak_fragment = 2131558464;
			public const int izostanak_list_item = 2131558465;
			public const int IzostanakFragment = 2131558579;
			public const int izostanci_razrednik_fragment = 2131558466;
			public const int izostanci_razrednik_layout = 2131558580;
			public const int jezici = 2131558581;
			public const int jezici_layout = 2131558467;
			public const int kalendar_fragment = 2131558468;
			public const int kantoni_layout = 2131558469;
			public const int layout_danas = 2131558582;
			public const int layout_expand_child = 2131558583;
			public const int layout_expand_dropdown = 2131558584;
			public const int layout_expand_parent = 2131558585;
			public const int layout_faq = 2131558586;
			public const int layout_multispinner = 2131558587;
			public const int layout_posljednjeAktivnosti = 2131558588;
			public const int layout_prisustvo = 2131558589;
			public const int layout_sadrzaj_obavjestenja = 2131558590;
			public const int layout_usloviKoristenja = 2131558591;
			public const int layout_verzija = 2131558592;
			public const int ListItem_Casovi = 2131558593;
			public const int listitem_chat = 2131558594;
			public const int listitem_izostanak = 2131558595;
			public const int listitem_izostanci_ucenika = 2131558596;
			public const int listitem_main_chat_answer_layout = 2131558597;
			public const int listitem_main_chat_layout = 2131558598;
			public const int ListItem_NadolateceAktivnosti = 2131558599;
			public const int listitem_nova_poruka_kanal = 2131558600;
			public const int ListItem_Obavjestenja = 2131558601;
			public const int ListItem_Ocjene = 2131558602;
			public const int ListItem_OcjenePredmeta = 2131558603;
			public const int login = 2131558604;
			public const int mr_cast_dialog = 2131558470;
			public const int mr_cast_group_item = 2131558471;
			public const int mr_cast_group_volume_item = 2131558472;
			public const int mr_cast_media_metadata = 2131558473;
			public const int mr_cast_route_item = 2131558474;
			public const int mr_chooser_dialog = 2131558475;
			public const int mr_chooser_list_item = 2131558476;
			public const int mr_controller_material_dialog_b = 2131558477;
			public const int mr_controller_volume_item = 2131558478;
			public const int mr_dialog_header_item = 2131558479;
			public const int mr_picker_dialog = 2131558480;
			public const int mr_picker_route_item = 2131558481;
			public const int mr_playback_control = 2131558482;
			public const int mr_volume_control = 2131558483;
			public const int mtrl_layout_snackbar = 2131558484;
			public const int mtrl_layout_snackbar_include = 2131558485;
			public const int nadolazece_aktivnosti_list_item = 2131558486;
			public const int nastavnik_fragment = 2131558487;
			public const int nastavnik_nova_evidencija = 2131558605;
			public const int NastavnikFrgment = 2131558606;
			public const int nav_header_main = 2131558607;
			public const int nav_header_main_nastavnik = 2131558608;
			public const int new_update_roditeljski_sastanci = 2131558609;
			public const int notification_action = 2131558488;
			public const int notification_action_tombstone = 2131558489;
			public const int notification_media_action = 2131558490;
			public const int notification_media_cancel_action = 2131558491;
			public const int notification_template_big_media = 2131558492;
			public const int notification_template_big_media_custom = 2131558493;
			public const int notification_template_big_media_narrow = 2131558494;
			public const int notification_template_big_media_narrow_custom = 2131558495;
			public const int notification_template_custom_big = 2131558496;
			public const int notification_template_icon_group = 2131558497;
			public const int notification_template_lines_media = 2131558498;
			public const int notification_template_media = 2131558499;
			public const int notification_template_media_custom = 2131558500;
			public const int notification_template_part_chronometer = 2131558501;
			public const int notification_template_part_time = 2131558502;
			public const int notifikacije_layout = 2131558503;
			public const int nova_poruka_fragment = 2131558504;
			public const int obavjestenja_fragment = 2131558505;
			public const int obavjestenja_list_item = 2131558506;
			public const int ObavjestenjaFragment = 2131558610;
			public const int ObavjestenjaSadrzajFragment = 2131558611;
			public const int obavjestenje_dash_item = 2131558507;
			public const int obavjestenje_group = 2131558508;
			public const int obavjestenje_sadrzaj_fragment = 2131558509;
			public const int obrada_izostanka_dialog = 2131558510;
			public const int ocjena_list_item = 2131558511;
			public const int OcjenaUnosDialogLayout = 2131558612;
			public const int ocjene_fragment = 2131558512;
			public const int ocjene_list_item = 2131558513;
			public const int ocjene_nastavnik_fragment = 2131558514;
			public const int ocjene_predmeta_fragment = 2131558515;
			public const int ocjene_predmeta_list_item = 2131558516;
			public const int ocjene_ucenik_list_item = 2131558517;
			public const int OcjeneFragment = 2131558613;
			public const int OcjenePredmetaFragment = 2131558614;
			public const int odabrana_mj_list_item = 2131558518;
			public const int odjeljenja_fragment = 2131558519;
			public const int odjeljenja_layout = 2131558615;
			public const int odjeljenja_list_item = 2131558520;
			public const int pomoc_group = 2131558521;
			public const int pomoc_item = 2131558522;
			public const int pomoc_layout = 2131558523;
			public const int poruke_fragment = 2131558524;
			public const int poruke_layout = 2131558616;
			public const int poruke_list_item = 2131558525;
			public const int posljednje_aktivnosti_list_item = 2131558526;
			public const int postavke = 2131558617;
			public const int postavke_layout = 2131558527;
			public const int prijava_layout = 2131558528;
			public const int prisustvo_btni_list_item = 2131558529;
			public const int prisustvo_fragment = 2131558530;
			public const int prisustvo_nastavnik_fragment = 2131558531;
			public const int prisustvo_row = 2131558532;
			public const int PrisustvoFragment = 2131558618;
			public const int proba_layout = 2131558533;
			public const int probaFragment = 2131558619;
			public const int raspored_fragment = 2131558534;
			public const int realizacija_casa_compound = 2131558535;
			public const int registaracija_main = 2131558536;
			public const int rod_fragment = 2131558537;
			public const int roditeljski_fragment = 2131558538;
			public const int roditeljski_list_item = 2131558539;
			public const int RootLayout = 2131558540;
			public const int select_dialog_item_material = 2131558541;
			public const int select_dialog_multichoice_material = 2131558542;
			public const int select_dialog_singlechoice_material = 2131558543;
			public const int ShellContent = 2131558544;
			public const int simple_list_item = 2131558545;
			public const int single_aktivnost_roditeljski_list_view_row = 2131558620;
			public const int single_ocjena_ucenika = 2131558621;
			public const int single_odjeljenje_item = 2131558622;
			public const int sljedece_sedmice_grid_view = 2131558623;
			public const int splash_layout = 2131558546;
			public const int support_simple_spinner_dropdown_item = 2131558547;
			public const int swipe_informacije_roditelja = 2131558624;
			public const int toolbar = 2131558548;
			public const int ucenici_fragment = 2131558549;
			public const int UceniciOcjeneUnosLayout = 2131558625;
			public const int ucenik_list_item = 2131558550;
			public const int ucenik_prisustvo_list_item = 2131558551;
			public const int uslovi_koristenja_layout = 2131558552;
			public const int verzija_layout = 2131558553;
			public const int view_realizacijaCasa = 2131558626;
			public const int vladanje_fragment = 2131558554;
			public const int VladanjeFragment = 2131558627;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public class Menu
		{
			public const int bottom_nav_menu = 2131623942;
			public const int bottom_navigation = 2131623943;
			public const int bottom_navigation_nastavnik = 2131623944;
			public const int course_row_menu = 2131623945;
			public const int drawer_menu = 2131623936;
			public const int nav_header = 2131623937;
			public const int nav_header_nastavnik = 2131623938;
			public const int navigation = 2131623939;
			public const int navigation_drawer_main = 2131623946;
			public const int navigation_nastavnik = 2131623940;
			public const int ucenici_menu = 2131623941;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
		}

		public class Mipmap
		{
			public const int ic_arrow_back_white_24dp = 2131689477;
			public const int ic_launcher = 2131689472;
			public const int ic_launcher_foreground = 2131689473;
			public const int ic_launcher_round = 2131689474;
			public const int icon = 2131689475;
			public const int icon_round = 2131689476;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Mipmap()
			{
			}
		}

		public class String
		{
			public const int abc_action_bar_home_description = 2131755012;
			public const int abc_action_bar_up_description = 2131755013;
			public const int abc_action_menu_overflow_description = 2131755014;
			public const int abc_action_mode_done = 2131755015;
			public const int abc_activity_chooser_view_see_all = 2131755016;
			public const int abc_activitychooserview_choose_application = 2131755017;
			public const int abc_capital_off = 2131755018;
			public const int abc_capital_on = 2131755019;
			public const int abc_font_family_body_1_material = 2131755020;
			public const int abc_font_family_body_2_material = 2131755021;
			public const int abc_font_family_button_material = 2131755022;
			public const int abc_font_family_caption_material = 2131755023;
			public const int abc_font_family_display_1_material = 2131755024;
			public const int abc_font_family_display_2_material = 2131755025;
			public const int abc_font_family_display_3_material = 2131755026;
			public const int abc_font_family_display_4_material = 2131755027;
			public const int abc_font_family_headline_material = 2131755028;
			public const int abc_font_family_menu_material = 2131755029;
			public const int abc_font_family_subhead_material = 2131755030;
			public const int abc_font_family_title_material = 2131755031;
			public const int abc_menu_alt_shortcut_label = 2131755032;
			public const int abc_menu_ctrl_shortcut_label = 2131755033;
			public const int abc_menu_delete_shortcut_label = 2131755034;
			public const int abc_menu_enter_shortcut_label = 2131755035;
			public const int abc_menu_function_shortcut_label = 2131755036;
			public const int abc_menu_meta_shortcut_label = 2131755037;
			public const int abc_menu_shift_shortcut_label = 2131755038;
			public const int abc_menu_space_shortcut_label = 2131755039;
			public const int abc_menu_sym_shortcut_label = 2131755040;
			public const int abc_prepend_shortcut_label = 2131755041;
			public const int abc_search_hint = 2131755042;
			public const int abc_searchview_description_clear = 2131755043;
			public const int abc_searchview_description_query = 2131755044;
			public const int abc_searchview_description_search = 2131755045;
			public const int abc_searchview_description_submit = 2131755046;
			public const int abc_searchview_description_voice = 2131755047;
			public const int abc_shareactionprovider_share_with = 2131755048;
			public const int abc_shareactionprovider_share_with_application = 2131755049;
			public const int abc_toolbar_collapse_description = 2131755050;
			public const int aktivnostiListError = 2131755240;
			public const int app_name = 2131755051;
			public const int appbar_scrolling_view_behavior = 2131755052;
			public const int aritmeticka_sredina = 2131755053;
			public const int aritmeticka_sredina_nastavnik = 2131755054;
			public const int azuriraj = 2131755241;
			public const int azuriranje_informacije = 2131755055;
			public const int azuriranje_roditeljskog = 2131755056;
			public const int bottom_sheet_behavior = 2131755057;
			public const int btm_dashboard = 2131755058;
			public const int btm_obavjestenja = 2131755059;
			public const int btm_ocjene = 2131755060;
			public const int btm_poruke = 2131755061;
			public const int btm_prisustvo = 2131755062;
			public const int btm_raspored = 2131755063;
			public const int btm_vladanje = 2131755064;
			public const int cancel = 2131755242;
			public const int cas_godine = 2131755243;
			public const int cas_nastavni_dan = 2131755244;
			public const int character_counter_content_description = 2131755065;
			public const int character_counter_pattern = 2131755066;
			public const int common_google_play_services_enable_button = 2131755067;
			public const int common_google_play_services_enable_text = 2131755068;
			public const int common_google_play_services_enable_title = 2131755069;
			public const int common_google_play_services_install_button = 2131755070;
			public const int common_google_play_services_install_text = 2131755071;
			public const int common_google_play_services_install_title = 2131755072;
			public const int common_google_play_services_notification_channel_name = 2131755073;
			public const int common_google_play_services_notification_ticker = 2131755074;
			public const int common_google_play_services_unknown_issue = 2131755075;
			public const int common_google_play_services_unsupported_text = 2131755076;
			public const int common_google_play_services_update_button = 2131755077;
			public const int common_google_play_services_update_text = 2131755078;
			public const int common_google_play_services_update_title = 2131755079;
			public const int common_google_play_services_updating_text = 2131755080;
			public const int common_google_play_services_wear_update_text = 2131755081;
			public const int common_open_on_phone = 2131755082;
			public const int common_signin_button_text = 2131755083;
			public const int common_signin_button_text_long = 2131755084;
			public const int danas = 2131755085;
			public const int dashboard = 2131755245;
			public const int dashboard_activity = 2131755086;
			public const int data_error = 2131755246;
			public const int datum = 2131755087;
			public const int default_web_client_id = 2131755088;
			public const int dobar_dan = 2131755089;
			public const int dobrodosli = 2131755090;
			public const int dodaj = 2131755091;
			public const int dodaj_datum = 2131755092;
			public const int dodaj_komentar = 2131755093;
			public const int dodaj_mjesto = 2131755094;
			public const int dodaj_naziv = 2131755095;
			public const int dodaj_pripremu = 2131755096;
			public const int Dodaj_roditeljski_sastanak = 2131755247;
			public const int dodaj_zapisnik = 2131755097;
			public const int dodajInformacije = 2131755248;
			public const int dodavanje_informacije = 2131755098;
			public const int dodavanje_metodske_jedinice = 2131755099;
			public const int dodavanje_ocjene = 2131755100;
			public const int dodavanje_roditeljskog = 2131755101;
			public const int drawer_otvori = 2131755102;
			public const int drawer_zatvori = 2131755103;
			public const int email = 2131755104;
			public const int error_message_internet_konekcija = 2131755249;
			public const int errorUcenikRoditelj = 2131755250;
			public const int fab_transformation_scrim_behavior = 2131755105;
			public const int fab_transformation_sheet_behavior = 2131755106;
			public const int fcm_fallback_notification_channel_label = 2131755107;
			public const int firebase_database_url = 2131755108;
			public const int gcm_defaultSenderId = 2131755109;
			public const int gcm_fallback_notification_channel_label = 2131755110;
			public const int get_string_not_available = 2131755111;
			public const int global_greska = 2131755251;
			public const int global_otkazi = 2131755252;
			public const int global_spasi = 2131755253;
			public const int google_api_key = 2131755112;
			public const int google_app_id = 2131755113;
			public const int google_crash_reporting_api_key = 2131755114;
			public const int google_storage_bucket = 2131755115;
			public const int greska = 2131755254;
			public const int greska_pri_azuriranju_informacije = 2131755116;
			public const int greska_pri_azuriranju_roditeljskog = 2131755117;
			public const int greska_pri_dodavanju_informacije = 2131755118;
			public const int greska_pri_dodavanju_ocjene = 2131755119;
			public const int greska_pri_dodavanju_roditeljskog = 2131755120;
			public const int greska_prijava = 2131755255;
			public const int GreskaUcitavanjaPodataka = 2131755256;
			public const int hide_bottom_view_on_scroll_behavior = 2131755121;
			public const int informacije_roditelja = 2131755122;
			public const int informacijeUspjesnoAzurirane = 2131755257;
			public const int int_connection = 2131755258;
			public const int izbor_skole = 2131755123;
			public const int izostanak = 2131755124;
			public const int izvanmrezni_nacin = 2131755125;
			public const int jezici = 2131755126;
			public const int jezickiInternet = 2131755259;
			public const int kalendar = 2131755127;
			public const int kanton = 2131755128;
			public const int komentar = 2131755129;
			public const int komentari = 2131755130;
			public const int korisnickoIme = 2131755131;
			public const int korisnik_ucenici_not_null = 2131755260;
			public const int library_name = 2131755132;
			public const int list_empty = 2131755261;
			public const int list_empty_user = 2131755262;
			public const int lozinka = 2131755133;
			public const int menu_kalendar = 2131755263;
			public const int mjesto = 2131755134;
			public const int modul = 2131755135;
			public const int mr_button_content_description = 2131755136;
			public const int mr_cast_button_connected = 2131755137;
			public const int mr_cast_button_connecting = 2131755138;
			public const int mr_cast_button_disconnected = 2131755139;
			public const int mr_cast_dialog_title_view_placeholder = 2131755140;
			public const int mr_chooser_searching = 2131755141;
			public const int mr_chooser_title = 2131755142;
			public const int mr_controller_album_art = 2131755143;
			public const int mr_controller_casting_screen = 2131755144;
			public const int mr_controller_close_description = 2131755145;
			public const int mr_controller_collapse_group = 2131755146;
			public const int mr_controller_disconnect = 2131755147;
			public const int mr_controller_expand_group = 2131755148;
			public const int mr_controller_no_info_available = 2131755149;
			public const int mr_controller_no_media_selected = 2131755150;
			public const int mr_controller_pause = 2131755151;
			public const int mr_controller_play = 2131755152;
			public const int mr_controller_stop = 2131755153;
			public const int mr_controller_stop_casting = 2131755154;
			public const int mr_controller_volume_slider = 2131755155;
			public const int mr_dialog_device_header = 2131755156;
			public const int mr_dialog_route_header = 2131755157;
			public const int mr_system_route_name = 2131755158;
			public const int mr_user_route_category_name = 2131755159;
			public const int mtrl_chip_close_icon_content_description = 2131755160;
			public const int N = 2131755008;
			public const int nadolazece_aktivnosti = 2131755161;
			public const int napomena = 2131755162;
			public const int nastavi = 2131755163;
			public const int nastavna_cjelina = 2131755164;
			public const int nastavni_dan = 2131755165;
			public const int nastavnik = 2131755166;
			public const int naziv = 2131755167;
			public const int ne_postoji_mjera_realizaciji = 2131755264;
			public const int nema_poruka = 2131755168;
			public const int nema_rezultata = 2131755169;
			public const int nema_roditeljskih = 2131755170;
			public const int nemaPristupaGreska = 2131755265;
			public const int neopravdanicasovi = 2131755171;
			public const int neuspjesna_prijava = 2131755266;
			public const int niste_odabrali_metodske = 2131755172;
			public const int notifikacije = 2131755173;
			public const int nova_poruka = 2131755174;
			public const int Objave = 2131755267;
			public const int OcekivaniParametriFali = 2131755268;
			public const int ocjena = 2131755175;
			public const int ocjene = 2131755176;
			public const int OcjeneNaziv = 2131755269;
			public const int odaberi_kanton = 2131755177;
			public const int odaberi_skolu = 2131755178;
			public const int odaberite_kanton = 2131755179;
			public const int odaberite_metodske_jedinice = 2131755180;
			public const int odaberite_prisutne_ucenike = 2131755181;
			public const int odaberite_skolu = 2131755182;
			public const int odabir_jezika = 2131755183;
			public const int odabirucenikanointernet = 2131755184;
			public const int odabrani_dan_danas = 2131755185;
			public const int odjava = 2131755186;
			public const int odjavaSaSistema = 2131755270;
			public const int odjeljenja = 2131755187;
			public const int Odjeljenja = 2131755271;
			public const int odrzi_cas = 2131755188;
			public const int odustani = 2131755189;
			public const int Odustani = 2131755272;
			public const int onemoguceno_prijavljivanje_za_nove_korisnike = 2131755273;
			public const int opisna_ocjena = 2131755190;
			public const int opravdanicasovi = 2131755191;
			public const int otkazi = 2131755274;
			public const int P = 2131755009;
			public const int password_toggle_content_description = 2131755192;
			public const int path_password_eye = 2131755193;
			public const int path_password_eye_mask_strike_through = 2131755194;
			public const int path_password_eye_mask_visible = 2131755195;
			public const int path_password_strike_through = 2131755196;
			public const int pisi = 2131755197;
			public const int pocetna_provjera_znanja = 2131755198;
			public const int pomoc = 2131755199;
			public const int poruka_new = 2131755275;
			public const int Poruke = 2131755276;
			public const int posljednje_aktivnosti = 2131755200;
			public const int postavke = 2131755201;
			public const int Potvrdi = 2131755277;
			public const int potvrdi = 2131755278;
			public const int preporucena_metodska = 2131755202;
			public const int pretraga = 2131755203;
			public const int pretrazi_korisnike = 2131755204;
			public const int prijava = 2131755205;
			public const int prijavi_se = 2131755206;
			public const int prikazivise = 2131755207;
			public const int priprema = 2131755208;
			public const int Prisustvo = 2131755279;
			public const int profesor = 2131755209;
			public const int project_id = 2131755210;
			public const int promijeni_skolu = 2131755211;
			public const int razrednik = 2131755212;
			public const int redni_broj_casa = 2131755213;
			public const int registracija_title = 2131755280;
			public const int registrujZakljucenUnos_Failed = 2131755281;
			public const int registrujZakljucenUnos_Success = 2131755282;
			public const int roditeljski_sastanci = 2131755214;
			public const int rodListSucc = 2131755283;
			public const int S = 2131755010;
			public const int sacuvaj = 2131755284;
			public const int sadrzaj = 2131755215;
			public const int saradnja_sa_roditeljima_kreiraj_informacije_potvrda = 2131755285;
			public const int search_menu_title = 2131755216;
			public const int serverError = 2131755286;
			public const int smjer = 2131755217;
			public const int SomethingWentWrong = 2131755287;
			public const int spasi = 2131755218;
			public const int status_bar_notification_info_overflow = 2131755219;
			public const int status_roditeljskog = 2131755220;
			public const int tekuca_sljedeca_sedmica = 2131755221;
			public const int toast_pokusaj_ponovo = 2131755288;
			public const int ToastGreska = 2131755289;
			public const int U = 2131755011;
			public const int uceniciOcjene_Prosjek = 2131755290;
			public const int uceniciOcjene_ZakljucnaOcjena = 2131755291;
			public const int ucenikca = 2131755222;
			public const int ukupnoizostanaka = 2131755223;
			public const int unesi_ocjenu = 2131755224;
			public const int uredjivanjeRoditeljskog_naslov = 2131755292;
			public const int uslovi_koristenja = 2131755225;
			public const int usloviKoristenja = 2131755293;
			public const int uspjesno_azurirane_informacije = 2131755227;
			public const int uspjesno_azuriran_roditeljski = 2131755226;
			public const int uspjesno_dodana_ocjena = 2131755229;
			public const int uspjesno_dodane_informacije = 2131755230;
			public const int uspjesno_dodan_roditeljski = 2131755228;
			public const int uspjesno_kreiran_cas = 2131755294;
			public const int uspjesno_odrzan_cas = 2131755231;
			public const int uspjesno_sacuvani_podaci = 2131755295;
			public const int verzija = 2131755232;
			public const int Vladanje = 2131755296;
			public const int vrijeme_do = 2131755233;
			public const int vrijeme_od = 2131755234;
			public const int vrsta_ocjene = 2131755235;
			public const int zakljucna_ocjena = 2131755236;
			public const int zapamti_me = 2131755237;
			public const int zapisnik = 2131755238;
			public const int Č = 2131755239;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}

        public partial class Style {
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
	}
}
#pragma warning restore 1591
