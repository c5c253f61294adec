#pragma warning disable 1591

namespace SISMobileAndroid
{
	public partial class Resource
	{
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
			public const int activity_main = 2131558428;
			public const int BottomTabLayout = 2131558429;
			public const int browser_actions_context_menu_page = 2131558430;
			public const int browser_actions_context_menu_row = 2131558431;
			public const int casovi_fragment = 2131558432;
			public const int casovi_list_item = 2131558433;
			public const int chat_fragment = 2131558434;
			public const int chat_poslana_list_item = 2131558435;
			public const int chat_primljena_list_item = 2131558436;
			public const int danas_list_item = 2131558437;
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
			public const int dodavanje_informacija_dialog = 2131558453;
			public const int dodavanje_metodske_jedinice_dialog = 2131558454;
			public const int dodavanje_ocjene_dialog = 2131558455;
			public const int dodavanje_roditeljskog_dialog = 2131558456;
			public const int dvije_sedmice_grid_item = 2131558457;
			public const int FlyoutContent = 2131558458;
			public const int informacije_list_item = 2131558459;
			public const int informacije_ucenika_list_item = 2131558460;
			public const int izbor_skole_layout = 2131558461;
			public const int izmjena_vladanja_dialog = 2131558462;
			public const int izostanak_cas_list_item = 2131558463;
			public const int izostanak_fragment = 2131558464;
			public const int izostanak_list_item = 2131558465;
			public const int izostanci_razrednik_fragment = 2131558466;
			public const int jezici_layout = 2131558467;
			public const int kalendar_fragment = 2131558468;
			public const int kantoni_layout = 2131558469;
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
			public const int obavjestenje_dash_item = 2131558507;
			public const int obavjestenje_group = 2131558508;
			public const int obavjestenje_sadrzaj_fragment = 2131558509;
			public const int obrada_izostanka_dialog = 2131558510;
			public const int ocjena_list_item = 2131558511;
			public const int ocjene_fragment = 2131558512;
			public const int ocjene_list_item = 2131558513;
			public const int ocjene_nastavnik_fragment = 2131558514;
			public const int ocjene_predmeta_fragment = 2131558515;
			public const int ocjene_predmeta_list_item = 2131558516;
			public const int ocjene_ucenik_list_item = 2131558517;
			public const int odabrana_mj_list_item = 2131558518;
			public const int odjeljenja_fragment = 2131558519;
			public const int odjeljenja_list_item = 2131558520;
			public const int pomoc_group = 2131558521;
			public const int pomoc_item = 2131558522;
			public const int pomoc_layout = 2131558523;
			public const int poruke_fragment = 2131558524;
			public const int poruke_list_item = 2131558525;
			public const int posljednje_aktivnosti_list_item = 2131558526;
			public const int postavke_layout = 2131558527;
			public const int prijava_layout = 2131558528;
			public const int prisustvo_btni_list_item = 2131558529;
			public const int prisustvo_fragment = 2131558530;
			public const int prisustvo_nastavnik_fragment = 2131558531;
			public const int prisustvo_row = 2131558532;
			public const int proba_layout = 2131558533;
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
			public const int splash_layout = 2131558546;
			public const int support_simple_spinner_dropdown_item = 2131558547;
			public const int toolbar = 2131558548;
			public const int ucenici_fragment = 2131558549;
			public const int ucenik_list_item = 2131558550;
			public const int ucenik_prisustvo_list_item = 2131558551;
			public const int uslovi_koristenja_layout = 2131558552;
			public const int verzija_layout = 2131558553;
			public const int vladanje_fragment = 2131558554;
			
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
			public const int drawer_menu = 2131623936;
			public const int nav_header = 2131623937;
			public const int nav_header_nastavnik = 2131623938;
			public const int navigation = 2131623939;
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
			public const int app_name = 2131755051;
			public const int appbar_scrolling_view_behavior = 2131755052;
			public const int aritmeticka_sredina = 2131755053;
			public const int aritmeticka_sredina_nastavnik = 2131755054;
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
			public const int dashboard_activity = 2131755086;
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
			public const int dodaj_zapisnik = 2131755097;
			public const int dodavanje_informacije = 2131755098;
			public const int dodavanje_metodske_jedinice = 2131755099;
			public const int dodavanje_ocjene = 2131755100;
			public const int dodavanje_roditeljskog = 2131755101;
			public const int drawer_otvori = 2131755102;
			public const int drawer_zatvori = 2131755103;
			public const int email = 2131755104;
			public const int fab_transformation_scrim_behavior = 2131755105;
			public const int fab_transformation_sheet_behavior = 2131755106;
			public const int fcm_fallback_notification_channel_label = 2131755107;
			public const int firebase_database_url = 2131755108;
			public const int gcm_defaultSenderId = 2131755109;
			public const int gcm_fallback_notification_channel_label = 2131755110;
			public const int get_string_not_available = 2131755111;
			public const int google_api_key = 2131755112;
			public const int google_app_id = 2131755113;
			public const int google_crash_reporting_api_key = 2131755114;
			public const int google_storage_bucket = 2131755115;
			public const int greska_pri_azuriranju_informacije = 2131755116;
			public const int greska_pri_azuriranju_roditeljskog = 2131755117;
			public const int greska_pri_dodavanju_informacije = 2131755118;
			public const int greska_pri_dodavanju_ocjene = 2131755119;
			public const int greska_pri_dodavanju_roditeljskog = 2131755120;
			public const int hide_bottom_view_on_scroll_behavior = 2131755121;
			public const int informacije_roditelja = 2131755122;
			public const int izbor_skole = 2131755123;
			public const int izostanak = 2131755124;
			public const int izvanmrezni_nacin = 2131755125;
			public const int jezici = 2131755126;
			public const int kalendar = 2131755127;
			public const int kanton = 2131755128;
			public const int komentar = 2131755129;
			public const int komentari = 2131755130;
			public const int korisnickoIme = 2131755131;
			public const int library_name = 2131755132;
			public const int lozinka = 2131755133;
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
			public const int nema_poruka = 2131755168;
			public const int nema_rezultata = 2131755169;
			public const int nema_roditeljskih = 2131755170;
			public const int neopravdanicasovi = 2131755171;
			public const int niste_odabrali_metodske = 2131755172;
			public const int notifikacije = 2131755173;
			public const int nova_poruka = 2131755174;
			public const int ocjena = 2131755175;
			public const int ocjene = 2131755176;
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
			public const int odjeljenja = 2131755187;
			public const int odrzi_cas = 2131755188;
			public const int odustani = 2131755189;
			public const int opisna_ocjena = 2131755190;
			public const int opravdanicasovi = 2131755191;
			public const int P = 2131755009;
			public const int password_toggle_content_description = 2131755192;
			public const int path_password_eye = 2131755193;
			public const int path_password_eye_mask_strike_through = 2131755194;
			public const int path_password_eye_mask_visible = 2131755195;
			public const int path_password_strike_through = 2131755196;
			public const int pisi = 2131755197;
			public const int pocetna_provjera_znanja = 2131755198;
			public const int pomoc = 2131755199;
			public const int posljednje_aktivnosti = 2131755200;
			public const int postavke = 2131755201;
			public const int preporucena_metodska = 2131755202;
			public const int pretraga = 2131755203;
			public const int pretrazi_korisnike = 2131755204;
			public const int prijava = 2131755205;
			public const int prijavi_se = 2131755206;
			public const int prikazivise = 2131755207;
			public const int priprema = 2131755208;
			public const int profesor = 2131755209;
			public const int project_id = 2131755210;
			public const int promijeni_skolu = 2131755211;
			public const int razrednik = 2131755212;
			public const int redni_broj_casa = 2131755213;
			public const int roditeljski_sastanci = 2131755214;
			public const int S = 2131755010;
			public const int sadrzaj = 2131755215;
			public const int search_menu_title = 2131755216;
			public const int smjer = 2131755217;
			public const int spasi = 2131755218;
			public const int status_bar_notification_info_overflow = 2131755219;
			public const int status_roditeljskog = 2131755220;
			public const int tekuca_sljedeca_sedmica = 2131755221;
			public const int U = 2131755011;
			public const int ucenikca = 2131755222;
			public const int ukupnoizostanaka = 2131755223;
			public const int unesi_ocjenu = 2131755224;
			public const int uslovi_koristenja = 2131755225;
			public const int uspjesno_azurirane_informacije = 2131755227;
			public const int uspjesno_azuriran_roditeljski = 2131755226;
			public const int uspjesno_dodana_ocjena = 2131755229;
			public const int uspjesno_dodane_informacije = 2131755230;
			public const int uspjesno_dodan_roditeljski = 2131755228;
			public const int uspjesno_odrzan_cas = 2131755231;
			public const int verzija = 2131755232;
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
	}
}
#pragma warning restore 1591
