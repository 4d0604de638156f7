#pragma warning disable 1591

namespace LanmeRix.Droid {
	
	
	/// <summary>Recurso contenedor para cadenas definidas a nivel de la aplicación</summary>
	public partial class Resource {

		/// <summary>Recurso contenedor para cadenas definidas en el recurso resources/strings.xml (miembro estático)</summary>
		public partial class String {
			
			public const int abc_action_bar_home_description = 2131755010;
			
			public const int abc_action_bar_up_description = 2131755011;
			
			public const int abc_action_menu_overflow_description = 2131755012;
			
			public const int abc_action_mode_done = 2131755013;
			
			public const int abc_activitychooserview_choose_application = 2131755015;
			
			public const int abc_activity_chooser_view_see_all = 2131755014;
			
			public const int abc_capital_off = 2131755016;
			
			public const int abc_capital_on = 2131755017;
			
			public const int abc_menu_alt_shortcut_label = 2131755018;
			
			public const int abc_menu_ctrl_shortcut_label = 2131755019;
			
			public const int abc_menu_delete_shortcut_label = 2131755020;
			
			public const int abc_menu_enter_shortcut_label = 2131755021;
			
			public const int abc_menu_function_shortcut_label = 2131755022;
			
			public const int abc_menu_meta_shortcut_label = 2131755023;
			
			public const int abc_menu_shift_shortcut_label = 2131755024;
			
			public const int abc_menu_space_shortcut_label = 2131755025;
			
			public const int abc_menu_sym_shortcut_label = 2131755026;
			
			public const int abc_prepend_shortcut_label = 2131755027;
			
			public const int abc_searchview_description_clear = 2131755029;
			
			public const int abc_searchview_description_query = 2131755030;
			
			public const int abc_searchview_description_search = 2131755031;
			
			public const int abc_searchview_description_submit = 2131755032;
			
			public const int abc_searchview_description_voice = 2131755033;
			
			public const int abc_search_hint = 2131755028;
			
			public const int abc_shareactionprovider_share_with = 2131755034;
			
			public const int abc_shareactionprovider_share_with_application = 2131755035;
			
			public const int abc_toolbar_collapse_description = 2131755036;
			
			public const int about = 2131755037;
			
			public const int about_title = 2131755038;
			
			public const int action_settings = 2131755039;
			
			public const int activity_updates_added = 2131755040;
			
			public const int activity_updates_removed = 2131755041;
			
			public const int address = 2131755042;
			
			public const int affiliation_login_title = 2131755043;
			
			public const int appbar_scrolling_view_behavior = 2131755046;
			
			public const int ApplicationName = 2131755008;
			
			public const int appointments = 2131755047;
			
			public const int app_id = 2131755044;
			
			public const int app_name = 2131755045;
			
			public const int attention_phone = 2131755048;
			
			public const int awesome = 2131755049;
			
			public const int awesome_title = 2131755050;
			
			public const int body_mass_index = 2131755051;
			
			public const int bottom_sheet_behavior = 2131755052;
			
			public const int cadence = 2131755053;
			
			public const int cadence0 = 2131755054;
			
			public const int cadence0_km = 2131755055;
			
			public const int cadence1 = 2131755056;
			
			public const int cadence1_km = 2131755057;
			
			public const int cadence2 = 2131755058;
			
			public const int cadence2_km = 2131755059;
			
			public const int cadence3 = 2131755060;
			
			public const int cadence3_km = 2131755061;
			
			public const int cadence4 = 2131755062;
			
			public const int cadence4_km = 2131755063;
			
			public const int cadence5 = 2131755064;
			
			public const int cadence5_km = 2131755065;
			
			public const int cadence6 = 2131755066;
			
			public const int cadence6_km = 2131755067;
			
			public const int calories = 2131755068;
			
			public const int calories_short = 2131755069;
			
			public const int cancelled = 2131755070;
			
			public const int category_general_preferences = 2131755071;
			
			public const int category_notifications_preferences = 2131755072;
			
			public const int character_counter_content_description = 2131755073;
			
			public const int character_counter_overflowed_content_description = 2131755074;
			
			public const int character_counter_pattern = 2131755075;
			
			public const int chip_text = 2131755076;
			
			public const int clear_text_end_icon_content_description = 2131755077;
			
			public const int clinica_mariano_matamoros = 2131755078;
			
			public const int clinica_mariano_matamoros_x = 2131755079;
			
			public const int clinica_mariano_matamoros_y = 2131755080;
			
			public const int clinica_palmas = 2131755081;
			
			public const int clinica_palmas_x = 2131755082;
			
			public const int clinica_palmas_y = 2131755083;
			
			public const int clinica_periferica = 2131755084;
			
			public const int clinica_periferica_x = 2131755085;
			
			public const int clinica_periferica_y = 2131755086;
			
			public const int clinica_san_felipe = 2131755087;
			
			public const int clinica_san_felipe_x = 2131755088;
			
			public const int clinica_san_felipe_y = 2131755089;
			
			public const int clinica_san_quintin = 2131755090;
			
			public const int clinica_san_quintin_x = 2131755091;
			
			public const int clinica_san_quintin_y = 2131755092;
			
			public const int clinica_servicios_ampliados = 2131755093;
			
			public const int clinica_servicios_ampliados_x = 2131755094;
			
			public const int clinica_servicios_ampliados_y = 2131755095;
			
			public const int clinica_tecate = 2131755096;
			
			public const int clinica_tecate_x = 2131755097;
			
			public const int clinica_tecate_y = 2131755098;
			
			public const int common_google_play_services_enable_button = 2131755099;
			
			public const int common_google_play_services_enable_text = 2131755100;
			
			public const int common_google_play_services_enable_title = 2131755101;
			
			public const int common_google_play_services_install_button = 2131755102;
			
			public const int common_google_play_services_install_text = 2131755103;
			
			public const int common_google_play_services_install_title = 2131755104;
			
			public const int common_google_play_services_notification_channel_name = 2131755105;
			
			public const int common_google_play_services_notification_ticker = 2131755106;
			
			public const int common_google_play_services_unknown_issue = 2131755107;
			
			public const int common_google_play_services_unsupported_text = 2131755108;
			
			public const int common_google_play_services_update_button = 2131755109;
			
			public const int common_google_play_services_update_text = 2131755110;
			
			public const int common_google_play_services_update_title = 2131755111;
			
			public const int common_google_play_services_updating_text = 2131755112;
			
			public const int common_google_play_services_wear_update_text = 2131755113;
			
			public const int common_open_on_phone = 2131755114;
			
			public const int common_signin_button_text = 2131755115;
			
			public const int common_signin_button_text_long = 2131755116;
			
			public const int company_address = 2131755117;
			
			public const int company_email = 2131755118;
			
			public const int company_location = 2131755119;
			
			public const int company_phone = 2131755120;
			
			public const int company_phone_separated = 2131755121;
			
			public const int completed = 2131755122;
			
			public const int confirm_password = 2131755123;
			
			public const int copyright = 2131755125;
			
			public const int copy_toast_msg = 2131755124;
			
			public const int created_by = 2131755126;
			
			public const int created_by_summary = 2131755127;
			
			public const int created_with = 2131755128;
			
			public const int created_with_summary = 2131755129;
			
			public const int custom_step_goal = 2131755130;
			
			public const int default_web_client_id = 2131755131;
			
			public const int detected_activities_title = 2131755132;
			
			public const int drawer_close = 2131755133;
			
			public const int drawer_open = 2131755134;
			
			public const int email = 2131755135;
			
			public const int email_contact_subject = 2131755136;
			
			public const int enhanced = 2131755137;
			
			public const int enhanced_summary = 2131755138;
			
			public const int error = 2131755139;
			
			public const int error_icon_content_description = 2131755140;
			
			public const int exception = 2131755141;
			
			public const int exposed_dropdown_menu_content_description = 2131755142;
			
			public const int fab_transformation_scrim_behavior = 2131755143;
			
			public const int fab_transformation_sheet_behavior = 2131755144;
			
			public const int facebook_app_name = 2131755145;
			
			public const int fallback_menu_item_copy_link = 2131755146;
			
			public const int fallback_menu_item_open_in_browser = 2131755147;
			
			public const int fallback_menu_item_share_link = 2131755148;
			
			public const int fcm_fallback_notification_channel_label = 2131755149;
			
			public const int firebase_database_url = 2131755150;
			
			public const int gcm_defaultSenderId = 2131755151;
			
			public const int goal_double = 2131755152;
			
			public const int goal_full = 2131755153;
			
			public const int goal_half = 2131755154;
			
			public const int goal_update = 2131755155;
			
			public const int google_api_key = 2131755156;
			
			public const int google_app_id = 2131755157;
			
			public const int google_crash_reporting_api_key = 2131755158;
			
			public const int google_storage_bucket = 2131755159;
			
			public const int has_been_reset = 2131755160;
			
			public const int Hello = 2131755009;
			
			public const int hello_user = 2131755161;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131755162;
			
			public const int high_score = 2131755163;
			
			public const int high_score_title = 2131755164;
			
			public const int hospital_ensenada = 2131755165;
			
			public const int hospital_ensenada_x = 2131755166;
			
			public const int hospital_ensenada_y = 2131755167;
			
			public const int hospital_mexicali = 2131755168;
			
			public const int hospital_mexicali_x = 2131755169;
			
			public const int hospital_mexicali_y = 2131755170;
			
			public const int hospital_tijuana = 2131755171;
			
			public const int hospital_tijuana_x = 2131755172;
			
			public const int hospital_tijuana_y = 2131755173;
			
			public const int icon_content_description = 2131755174;
			
			public const int information = 2131755176;
			
			public const int inspired_by = 2131755177;
			
			public const int inspired_by_summary = 2131755178;
			
			public const int internet_connection_required = 2131755179;
			
			public const int in_vehicle = 2131755175;
			
			public const int kilometeres = 2131755180;
			
			public const int library_name = 2131755181;
			
			public const int loading_categories_wait = 2131755182;
			
			public const int loading_news_wait = 2131755183;
			
			public const int loading_recipes_wait = 2131755184;
			
			public const int login = 2131755185;
			
			public const int login_badCredentials_error = 2131755186;
			
			public const int login_required = 2131755187;
			
			public const int login_successful = 2131755188;
			
			public const int logout = 2131755189;
			
			public const int manage_appointments = 2131755190;
			
			public const int menu_categories_title = 2131755191;
			
			public const int menu_clinics_title = 2131755192;
			
			public const int menu_electronic_credential = 2131755193;
			
			public const int menu_exercises_title = 2131755194;
			
			public const int menu_healthy_recipes_title = 2131755195;
			
			public const int menu_history = 2131755196;
			
			public const int menu_news_title = 2131755197;
			
			public const int menu_no_categories = 2131755198;
			
			public const int menu_no_exercises = 2131755199;
			
			public const int menu_no_news = 2131755200;
			
			public const int menu_no_recipes = 2131755201;
			
			public const int menu_recipes_title = 2131755202;
			
			public const int menu_refresh = 2131755203;
			
			public const int menu_services_title = 2131755204;
			
			public const int menu_settings = 2131755205;
			
			public const int menu_share = 2131755206;
			
			public const int menu_steps_counter_title = 2131755207;
			
			public const int menu_units_title = 2131755208;
			
			public const int menu_usefulness_title = 2131755209;
			
			public const int miles = 2131755210;
			
			public const int mobile_login_title = 2131755211;
			
			public const int mobile_register_title = 2131755212;
			
			public const int month = 2131755213;
			
			public const int mr_button_content_description = 2131755214;
			
			public const int mr_cast_button_connected = 2131755215;
			
			public const int mr_cast_button_connecting = 2131755216;
			
			public const int mr_cast_button_disconnected = 2131755217;
			
			public const int mr_cast_dialog_title_view_placeholder = 2131755218;
			
			public const int mr_chooser_searching = 2131755219;
			
			public const int mr_chooser_title = 2131755220;
			
			public const int mr_controller_album_art = 2131755221;
			
			public const int mr_controller_casting_screen = 2131755222;
			
			public const int mr_controller_close_description = 2131755223;
			
			public const int mr_controller_collapse_group = 2131755224;
			
			public const int mr_controller_disconnect = 2131755225;
			
			public const int mr_controller_expand_group = 2131755226;
			
			public const int mr_controller_no_info_available = 2131755227;
			
			public const int mr_controller_no_media_selected = 2131755228;
			
			public const int mr_controller_pause = 2131755229;
			
			public const int mr_controller_play = 2131755230;
			
			public const int mr_controller_stop = 2131755231;
			
			public const int mr_controller_stop_casting = 2131755232;
			
			public const int mr_controller_volume_slider = 2131755233;
			
			public const int mr_dialog_default_group_name = 2131755234;
			
			public const int mr_dialog_groupable_header = 2131755235;
			
			public const int mr_dialog_transferable_header = 2131755236;
			
			public const int mr_system_route_name = 2131755237;
			
			public const int mr_user_route_category_name = 2131755238;
			
			public const int mtrl_badge_numberless_content_description = 2131755239;
			
			public const int mtrl_chip_close_icon_content_description = 2131755240;
			
			public const int mtrl_exceed_max_badge_number_suffix = 2131755241;
			
			public const int mtrl_picker_a11y_next_month = 2131755242;
			
			public const int mtrl_picker_a11y_prev_month = 2131755243;
			
			public const int mtrl_picker_announce_current_selection = 2131755244;
			
			public const int mtrl_picker_cancel = 2131755245;
			
			public const int mtrl_picker_confirm = 2131755246;
			
			public const int mtrl_picker_date_header_selected = 2131755247;
			
			public const int mtrl_picker_date_header_title = 2131755248;
			
			public const int mtrl_picker_date_header_unselected = 2131755249;
			
			public const int mtrl_picker_day_of_week_column_header = 2131755250;
			
			public const int mtrl_picker_invalid_format = 2131755251;
			
			public const int mtrl_picker_invalid_format_example = 2131755252;
			
			public const int mtrl_picker_invalid_format_use = 2131755253;
			
			public const int mtrl_picker_invalid_range = 2131755254;
			
			public const int mtrl_picker_navigate_to_year_description = 2131755255;
			
			public const int mtrl_picker_out_of_range = 2131755256;
			
			public const int mtrl_picker_range_header_only_end_selected = 2131755257;
			
			public const int mtrl_picker_range_header_only_start_selected = 2131755258;
			
			public const int mtrl_picker_range_header_selected = 2131755259;
			
			public const int mtrl_picker_range_header_title = 2131755260;
			
			public const int mtrl_picker_range_header_unselected = 2131755261;
			
			public const int mtrl_picker_save = 2131755262;
			
			public const int mtrl_picker_text_input_date_hint = 2131755263;
			
			public const int mtrl_picker_text_input_date_range_end_hint = 2131755264;
			
			public const int mtrl_picker_text_input_date_range_start_hint = 2131755265;
			
			public const int mtrl_picker_text_input_day_abbr = 2131755266;
			
			public const int mtrl_picker_text_input_month_abbr = 2131755267;
			
			public const int mtrl_picker_text_input_year_abbr = 2131755268;
			
			public const int mtrl_picker_toggle_to_calendar_input_mode = 2131755269;
			
			public const int mtrl_picker_toggle_to_day_selection = 2131755270;
			
			public const int mtrl_picker_toggle_to_text_input_mode = 2131755271;
			
			public const int mtrl_picker_toggle_to_year_selection = 2131755272;
			
			public const int no = 2131755273;
			
			public const int notice_of_privacy = 2131755280;
			
			public const int notifications_accumulative = 2131755281;
			
			public const int notifications_accumulative_summary = 2131755282;
			
			public const int notifications_and_alerts = 2131755283;
			
			public const int notifications_progress = 2131755284;
			
			public const int notifications_progress_summary = 2131755285;
			
			public const int not_connected = 2131755278;
			
			public const int not_registered_signup = 2131755279;
			
			public const int no_friends_selected = 2131755274;
			
			public const int no_history = 2131755275;
			
			public const int no_place_selected = 2131755276;
			
			public const int no_step_sensor = 2131755277;
			
			public const int ok = 2131755286;
			
			public const int on_bicycle = 2131755287;
			
			public const int on_foot = 2131755288;
			
			public const int other_info = 2131755289;
			
			public const int other_services = 2131755290;
			
			public const int overflow_tab_title = 2131755291;
			
			public const int password = 2131755292;
			
			public const int password_toggle_content_description = 2131755293;
			
			public const int path_password_eye = 2131755294;
			
			public const int path_password_eye_mask_strike_through = 2131755295;
			
			public const int path_password_eye_mask_visible = 2131755296;
			
			public const int path_password_strike_through = 2131755297;
			
			public const int percent_complete = 2131755298;
			
			public const int permission_not_granted = 2131755299;
			
			public const int photo_post = 2131755300;
			
			public const int pick_seattle_place = 2131755301;
			
			public const int pressure_controlled = 2131755302;
			
			public const int pressure_correct = 2131755303;
			
			public const int pressure_diastolic_high = 2131755304;
			
			public const int pressure_high = 2131755305;
			
			public const int pressure_state = 2131755306;
			
			public const int pressure_systolic_high = 2131755307;
			
			public const int pressure_title = 2131755308;
			
			public const int progress_login = 2131755309;
			
			public const int progress_signup = 2131755310;
			
			public const int project_id = 2131755311;
			
			public const int ptrsharp_pull_to_refresh = 2131755312;
			
			public const int ptrsharp_refreshing = 2131755313;
			
			public const int ptrsharp_release_to_refresh = 2131755314;
			
			public const int register = 2131755315;
			
			public const int remove_activity_updates = 2131755316;
			
			public const int request_activity_updates = 2131755317;
			
			public const int reset_count = 2131755318;
			
			public const int reset_high_score = 2131755319;
			
			public const int review_app = 2131755320;
			
			public const int review_app_summary = 2131755321;
			
			public const int running = 2131755322;
			
			public const int search_menu_title = 2131755323;
			
			public const int session = 2131755324;
			
			public const int share_steps_on = 2131755325;
			
			public const int share_steps_today = 2131755326;
			
			public const int share_steps_total = 2131755327;
			
			public const int signup_address_optional = 2131755328;
			
			public const int signup_birth_optional = 2131755329;
			
			public const int signup_diabetes = 2131755330;
			
			public const int signup_diabetesNotSelected_error = 2131755331;
			
			public const int signup_emailAlreadyExists_error = 2131755332;
			
			public const int signup_gender = 2131755333;
			
			public const int signup_gender_female = 2131755334;
			
			public const int signup_gender_male = 2131755335;
			
			public const int signup_height_meters = 2131755336;
			
			public const int signup_hypertensive = 2131755337;
			
			public const int signup_hypertensiveNotSelected_error = 2131755338;
			
			public const int signup_name = 2131755339;
			
			public const int signup_noAffiliationNumber_error = 2131755340;
			
			public const int signup_noEmail_error = 2131755341;
			
			public const int signup_noGenderSelected_error = 2131755342;
			
			public const int signup_noHeight_error = 2131755343;
			
			public const int signup_noName_error = 2131755344;
			
			public const int signup_noPasswordConfirmed_error = 2131755345;
			
			public const int signup_noPassword_error = 2131755346;
			
			public const int signup_noValidEmail_error = 2131755347;
			
			public const int signup_noWeight_error = 2131755348;
			
			public const int signup_organDonor_optional = 2131755349;
			
			public const int signup_passwordsNotEqual_error = 2131755350;
			
			public const int signup_phone_optional = 2131755351;
			
			public const int signup_register_account = 2131755352;
			
			public const int signup_register_error = 2131755353;
			
			public const int signup_successful = 2131755354;
			
			public const int signup_weight_kilograms = 2131755355;
			
			public const int status_bar_notification_info_overflow = 2131755356;
			
			public const int status_update = 2131755357;
			
			public const int steps = 2131755358;
			
			public const int steps_cap = 2131755359;
			
			public const int still = 2131755360;
			
			public const int success = 2131755361;
			
			public const int successfully_posted_post = 2131755362;
			
			public const int tilting = 2131755363;
			
			public const int title_activity_main = 2131755364;
			
			public const int today = 2131755365;
			
			public const int tools = 2131755366;
			
			public const int total = 2131755367;
			
			public const int unidentifiable_activity = 2131755368;
			
			public const int unknown = 2131755369;
			
			public const int unknown_location_error = 2131755370;
			
			public const int user = 2131755371;
			
			public const int version = 2131755372;
			
			public const int walking = 2131755373;
			
			public const int want_to_logout = 2131755374;
			
			public const int week = 2131755375;
			
			public const int weight_kg = 2131755376;
			
			public const int weight_lbs = 2131755377;
			
			public const int weight_title_kg = 2131755378;
			
			public const int weight_title_lbs = 2131755379;
			
			public const int write_diastolic_pressure = 2131755380;
			
			public const int write_systolic_pressure = 2131755381;
			
			public const int write_your_height_m = 2131755382;
			
			public const int write_your_weight_kg = 2131755383;
			
			public const int yes = 2131755384;
			
			public const int you_picked = 2131755385;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
