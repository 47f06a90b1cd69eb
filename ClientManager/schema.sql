SET NAMES utf8mb4;

CREATE TABLE users (
	id INT NOT NULL AUTO_INCREMENT,
	name VARCHAR(100),
	login VARCHAR(45),
	admin TINYINT(1) NOT NULL DEFAULT 0,
	deactivated TINYINT(1) NOT NULL DEFAULT 0,
	PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE base_parameters (
	name VARCHAR(80) NOT NULL,
	str_value TEXT,
	PRIMARY KEY (name)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE clients (
	id INT NOT NULL AUTO_INCREMENT,
	name VARCHAR(300),
	city VARCHAR(45),
	email VARCHAR(45),
	email_notification VARCHAR(200),
	comments TEXT,
	PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE serial_numbers (
	id INT NOT NULL AUTO_INCREMENT,
	number VARCHAR(100),
	client_id INT,
	instance TINYINT UNSIGNED NOT NULL DEFAULT 0,
	active_until DATETIME,
	recall TINYINT(1) NOT NULL DEFAULT 0,
	comment TEXT,
	notify TINYINT(1) NOT NULL DEFAULT 0,
	notify_by_days INT NOT NULL DEFAULT 0,
	PRIMARY KEY (id),
	FOREIGN KEY (client_id) REFERENCES clients (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE products (
	id INT NOT NULL AUTO_INCREMENT,
	name VARCHAR(100),
	internal_name VARCHAR(45),
	telegram_for_notify VARCHAR(100),
	PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE product_editions (
	id INT NOT NULL AUTO_INCREMENT,
	product_id INT NOT NULL,
	code_number TINYINT UNSIGNED NOT NULL DEFAULT 0,
	name VARCHAR(100),
	PRIMARY KEY (id),
	FOREIGN KEY (product_id) REFERENCES products (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE product_versions (
	id INT NOT NULL AUTO_INCREMENT,
	product_id INT,
	version_major INT UNSIGNED NOT NULL DEFAULT 0,
	version_minor INT UNSIGNED NOT NULL DEFAULT 0,
	version_build INT UNSIGNED NOT NULL DEFAULT 0,
	version_revision INT UNSIGNED NOT NULL DEFAULT 0,
	channel INT NOT NULL DEFAULT 0,
	modification VARCHAR(45),
	release_date DATETIME,
	comment TEXT,
	disabled TINYINT(1) NOT NULL DEFAULT 0,
	PRIMARY KEY (id),
	FOREIGN KEY (product_id) REFERENCES products (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE accounts (
	id INT NOT NULL AUTO_INCREMENT,
	login VARCHAR(45),
	name VARCHAR(100),
	email VARCHAR(60),
	client_id INT,
	paid_until DATETIME,
	disabled TINYINT(1) NOT NULL DEFAULT 0,
	PRIMARY KEY (id),
	FOREIGN KEY (client_id) REFERENCES clients (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE cloud_users (
	id INT NOT NULL AUTO_INCREMENT,
	name VARCHAR(80),
	login VARCHAR(20),
	password_hash VARCHAR(255),
	post VARCHAR(100),
	phone VARCHAR(45),
	email VARCHAR(60),
	comment TEXT,
	is_account_admin TINYINT(1) NOT NULL DEFAULT 0,
	multi_ip TINYINT(1) NOT NULL DEFAULT 0,
	last_login DATETIME,
	account_id INT,
	client_id INT,
	PRIMARY KEY (id),
	FOREIGN KEY (account_id) REFERENCES accounts (id),
	FOREIGN KEY (client_id) REFERENCES clients (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE sql_servers (
	id INT NOT NULL AUTO_INCREMENT,
	server_address VARCHAR(100),
	service_user VARCHAR(45),
	service_password VARCHAR(100),
	comment TEXT,
	PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE bases (
	id INT NOT NULL AUTO_INCREMENT,
	base_name VARCHAR(45),
	base_title VARCHAR(100),
	real_name VARCHAR(64),
	base_guid CHAR(36),
	comments TEXT,
	enable_wear_lk TINYINT(1) NOT NULL DEFAULT 0,
	enable_size_editing TINYINT(1) NOT NULL DEFAULT 0,
	enable_claims_lk TINYINT(1) NOT NULL DEFAULT 0,
	enable_rating_lk TINYINT(1) NOT NULL DEFAULT 0,
	enable_stock_availability TINYINT(1) NOT NULL DEFAULT 0,
	enable_washing_lk TINYINT(1) NOT NULL DEFAULT 0,
	enable_speccoin TINYINT(1) NOT NULL DEFAULT 0,
	enable_postomats TINYINT(1) NOT NULL DEFAULT 0,
	enable_visit TINYINT(1) NOT NULL DEFAULT 0,
	enable_postamat_email_notification TINYINT(1) NOT NULL DEFAULT 0,
	personal_data_enable TINYINT(1) NOT NULL DEFAULT 0,
	catalog TINYINT(1) NOT NULL DEFAULT 0,
	choice_nomenclature_lk TINYINT(1) NOT NULL DEFAULT 0,
	head_features_lk TINYINT(1) NOT NULL DEFAULT 0,
	number_of_lk_client INT NOT NULL DEFAULT 0,
	stock_availability_warehouse INT,
	account_id INT,
	server_id INT,
	product_id INT,
	PRIMARY KEY (id),
	FOREIGN KEY (account_id) REFERENCES accounts (id),
	FOREIGN KEY (server_id) REFERENCES sql_servers (id),
	FOREIGN KEY (product_id) REFERENCES products (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE base_access (
	id INT NOT NULL AUTO_INCREMENT,
	base_id INT NOT NULL,
	user_id INT NOT NULL,
	is_admin TINYINT(1) NOT NULL DEFAULT 0,
	is_read_only TINYINT(1) NOT NULL DEFAULT 0,
	PRIMARY KEY (id),
	FOREIGN KEY (base_id) REFERENCES bases (id),
	FOREIGN KEY (user_id) REFERENCES cloud_users (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE api_tokens (
	id INT NOT NULL AUTO_INCREMENT,
	token VARCHAR(100),
	base_id INT NOT NULL,
	PRIMARY KEY (id),
	FOREIGN KEY (base_id) REFERENCES bases (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE sessions (
	id INT NOT NULL AUTO_INCREMENT,
	account_id INT,
	user_id INT,
	base_id INT,
	start_time DATETIME NOT NULL,
	end_time DATETIME,
	closed TINYINT(1) NOT NULL DEFAULT 0,
	PRIMARY KEY (id),
	FOREIGN KEY (account_id) REFERENCES accounts (id),
	FOREIGN KEY (user_id) REFERENCES cloud_users (id),
	FOREIGN KEY (base_id) REFERENCES bases (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE update_statistics (
	id INT NOT NULL AUTO_INCREMENT,
	date DATETIME NOT NULL,
	product_id INT,
	edition VARCHAR(45),
	serial_number VARCHAR(100),
	client_version VARCHAR(45),
	client_ip VARCHAR(45),
	new_version VARCHAR(45),
	PRIMARY KEY (id),
	FOREIGN KEY (product_id) REFERENCES products (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE telemetry_statistics (
	id INT NOT NULL AUTO_INCREMENT,
	last_update DATETIME NOT NULL,
	product VARCHAR(45),
	os VARCHAR(100),
	version VARCHAR(45),
	ip_address VARCHAR(45),
	counter TEXT,
	PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE bug_reports (
	id INT NOT NULL AUTO_INCREMENT,
	created DATETIME NOT NULL,
	last_update DATETIME NOT NULL,
	product_id INT,
	edition VARCHAR(45),
	version VARCHAR(45),
	stack_trace TEXT,
	description TEXT,
	email TEXT,
	count INT NOT NULL DEFAULT 0,
	status VARCHAR(45) NOT NULL DEFAULT 'New',
	comments TEXT,
	fixed_in_version VARCHAR(45),
	PRIMARY KEY (id),
	FOREIGN KEY (product_id) REFERENCES products (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE bug_reports_messages (
	id INT NOT NULL AUTO_INCREMENT,
	bug_reports_id INT NOT NULL,
	created DATETIME NOT NULL,
	email VARCHAR(100),
	user_name VARCHAR(100),
	messages TEXT,
	db_name VARCHAR(100),
	log_file LONGTEXT,
	PRIMARY KEY (id),
	FOREIGN KEY (bug_reports_id) REFERENCES bug_reports (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
