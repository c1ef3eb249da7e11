-- PostgreSQL schema for the tables and columns that the Oracle-backed classes of SF/Utilities and
-- SF/UI/Informer query (QualityPlatform, LaboratoryCertificateNumber, CertificateCustomers,
-- UsedDeviceCertificates, OrdersParameters, LaboratoryServiceReview, the informer caller). Their SQL
-- reaches PostgreSQL through the Oracle client stand-in (stubs/Oracle), which searches the
-- oracle_compat schema first: it holds the Oracle functions and semantics those statements use.
-- Safe to run again.

CREATE SCHEMA IF NOT EXISTS oracle_compat;

CREATE OR REPLACE FUNCTION oracle_compat.nvl(value anyelement, fallback anyelement) RETURNS anyelement
    LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce(value, fallback) $$;
CREATE OR REPLACE FUNCTION oracle_compat.to_number(value text) RETURNS numeric
    LANGUAGE sql IMMUTABLE AS $$ SELECT value::numeric $$;
CREATE OR REPLACE FUNCTION oracle_compat.to_date(value text) RETURNS date
    LANGUAGE sql STABLE AS $$ SELECT value::date $$;
CREATE OR REPLACE FUNCTION oracle_compat.to_date(value date) RETURNS date
    LANGUAGE sql IMMUTABLE AS $$ SELECT value $$;
CREATE OR REPLACE FUNCTION oracle_compat.add_months(value date, months numeric) RETURNS date
    LANGUAGE sql IMMUTABLE AS $$ SELECT (value + make_interval(months => months::integer))::date $$;
CREATE OR REPLACE FUNCTION oracle_compat.instr(value text, part text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT pg_catalog.strpos(value, part) $$;
-- Oracle counts position 0 as 1 and a negative position from the end.
CREATE OR REPLACE FUNCTION oracle_compat.substr(value text, start_at integer, char_count integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
    SELECT pg_catalog.substr(value, CASE WHEN start_at = 0 THEN 1 WHEN start_at < 0 THEN pg_catalog.length(value) + start_at + 1 ELSE start_at END, char_count) $$;
-- Oracle joins NULL as an empty text.
CREATE OR REPLACE FUNCTION oracle_compat.concat_null_as_empty(a text, b text) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT pg_catalog.textcat(coalesce(a, ''), coalesce(b, '')) $$;
-- Oracle turns text into a number where arithmetic needs it.
CREATE OR REPLACE FUNCTION oracle_compat.text_plus_integer(a text, b integer) RETURNS numeric
    LANGUAGE sql IMMUTABLE AS $$ SELECT a::numeric + b $$;
DROP OPERATOR IF EXISTS oracle_compat.|| (text, text);
CREATE OPERATOR oracle_compat.|| (LEFTARG = text, RIGHTARG = text, FUNCTION = oracle_compat.concat_null_as_empty);
DROP OPERATOR IF EXISTS oracle_compat.+ (text, integer);
CREATE OPERATOR oracle_compat.+ (LEFTARG = text, RIGHTARG = integer, FUNCTION = oracle_compat.text_plus_integer);

-- Informer messages
CREATE TABLE IF NOT EXISTS telbetor_tel_komunikaty (
    id serial PRIMARY KEY, nr_telefonu bigint, tekst text, predefiniowany char(1));

-- Laboratory reports and certificates
CREATE TABLE IF NOT EXISTS telbetor_lp_raport_typ (id integer PRIMARY KEY, nazwa text);
CREATE TABLE IF NOT EXISTS telbetor_lp_raport_cennik (
    id_urzadzenia integer, cena_a numeric, czas_wzorcowania_a numeric);
CREATE TABLE IF NOT EXISTS telbetor_lp_raport_raport (
    id serial PRIMARY KEY, id_typ integer, nr_seryjny text, id_status integer, id_przeznaczenie integer,
    akredytacja integer, ekspres integer, uwagi text, cena numeric, czas_wzorcowania numeric,
    nr_swiadectwa text, laborant text);
CREATE TABLE IF NOT EXISTS osoby (nr_ewidencyjny integer PRIMARY KEY, uzytkownik_oracle text);

-- Customers, complaints and service notes
CREATE TABLE IF NOT EXISTS kontrahenci (
    numer_kontrahenta integer PRIMARY KEY, nazwa_pelna text, ulica text, nr_domu text, nr_lokalu text,
    kod_pocztowy text, miejscowosc text);
CREATE TABLE IF NOT EXISTS kontrahenci_firma (id_klienta integer, numer_kontrahenta integer);
CREATE TABLE IF NOT EXISTS reklamacje (
    id_reklamacji integer PRIMARY KEY, kl_id_klienta integer, zlp_numer_zlecenia text, seria text,
    nazwa_czesci_uslugi text, sr_kod_statusu text, data_wprowadzenia timestamp, data_modyfikacji timestamp);
CREATE TABLE IF NOT EXISTS telbetor_historia_uwag_przegladu (
    id_reklamacji integer, tresc_uwag text, data_wprowadzenia timestamp);

-- Production orders, parts and documents
CREATE TABLE IF NOT EXISTS indeksy (indeks_czesci integer PRIMARY KEY, indeks text, nazwa_czesci text, id_grupy text);
CREATE TABLE IF NOT EXISTS zlecenia_produkcyjne (
    numer_zlecenia text PRIMARY KEY, indeks_czesci integer, status_zlecenia text, termin timestamp, id_firmy text,
    ilosc_zlecona integer, typ_zlecenia text, data_wprowadzenia timestamp);
CREATE TABLE IF NOT EXISTS dokumenty (
    id_dok integer PRIMARY KEY, rodzaj_dokumentu text, status text, data_realizacji timestamp, magazyn text);
CREATE TABLE IF NOT EXISTS pozycje_dokumentow (
    id_dok integer, pozycja_dokumentu integer, numer_zlecenia text, indeks_czesci integer,
    numer_pozycji_przydzialu integer, ilosc integer);
CREATE TABLE IF NOT EXISTS pozycje_dokumentow_serie (id_dok integer, pozycja_dokumentu integer, seria text);
CREATE TABLE IF NOT EXISTS mrp_marszruty_zlecen (id integer PRIMARY KEY, numer_zlecenia text);
CREATE TABLE IF NOT EXISTS mrp_struktury_zlecen (
    id integer PRIMARY KEY, id_operacji_alternatywnej integer, id_wersji_skladowej integer);
-- Quantity of a part received for an order by PW documents of a store up to a day.
CREATE OR REPLACE FUNCTION telbetor_ilosc_przyjeta_pw(order_number text, part_index integer, store text, up_to timestamp)
    RETURNS integer LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(pd.ilosc), 0)::integer FROM pozycje_dokumentow pd, dokumenty d
     WHERE d.id_dok = pd.id_dok AND d.rodzaj_dokumentu = 'PW' AND pd.numer_zlecenia = order_number
       AND pd.indeks_czesci = part_index AND d.magazyn = store AND d.data_realizacji <= up_to $$;

-- Measuring devices and their checks
CREATE TABLE IF NOT EXISTS telbetor_v_srodki_trwale (numer_inwentarzowy text PRIMARY KEY, numer_fabryczny text, opis_srodka text);
CREATE TABLE IF NOT EXISTS telbetor_pr_srodki_trwale (numer_inwentarzowy text, numer_wewnetrzny integer, jo_symbol text);
CREATE TABLE IF NOT EXISTS telbetor_pr_rodzaje_sprawdzen (id text PRIMARY KEY);
CREATE TABLE IF NOT EXISTS telbetor_pr_sprawdzenia (
    numer_wewnetrzny integer, id_rodzaj_sprawdzenia text, data_sprawdzenia date, nr_dokumentu_sprawdzenia text);
CREATE TABLE IF NOT EXISTS telbetor_pr_wymagane_sprawdzenia (
    numer_wewnetrzny integer, id_sprawdzenia text, okres_sprawdzenia integer);

-- Quality platform
CREATE TABLE IF NOT EXISTS telbetor_kontrole (
    id serial PRIMARY KEY, czas_kontroli timestamp, numer_zlecenia text, czas_ukonczenia_operacji timestamp,
    seria_symbol text, seria_start text, seria_stop text, seria_system integer, badana_ilosc integer,
    typ_dokumentu text, miejsce_powstania_bledu integer, usuniete char(1) NOT NULL DEFAULT 'N');
CREATE TABLE IF NOT EXISTS telbetor_kontrole_bledy (
    id serial PRIMARY KEY, id_kontroli integer, kod_bledu text, ilosc integer, ilosc_podzespolu integer,
    seria_symbol text, seria_start text, seria_stop text, seria_system integer, uwagi text, numer_operacji integer,
    miejsce_powstania integer, indeks_podzespolu text, przyczyna_powstania text, indeks_blednego_materialu text,
    seria_materialu text, desygnator_materialu text, sessionid numeric, userid text,
    wprowadzajacy text NOT NULL DEFAULT upper(current_user), data_wprowadzenia timestamp NOT NULL DEFAULT LOCALTIMESTAMP);
