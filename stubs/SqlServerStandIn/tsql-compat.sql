-- SQL Server stand-in: the T-SQL functions, type names, operators and aggregates that the program's SQL uses and
-- PostgreSQL lacks (or has with another result type), as objects in schema dbo. The database is searched as
-- "dbo, pg_catalog", so these are found before PostgreSQL's own. Loaded by start.sh before the schema files.
create schema if not exists dbo;
set search_path = dbo, pg_catalog;

-- types
create domain dbo.tinyint as smallint check (value between 0 and 255);

-- aggregates that return int in SQL Server (bigint/numeric in PostgreSQL)
-- (COUNT(expr) can't be given a second overload beside pg_catalog's count("any"): the stand-in casts it to int)
create aggregate dbo.count(*) (sfunc = int4inc, stype = integer, initcond = '0');
create aggregate dbo.count_big(*) (sfunc = int8inc, stype = bigint, initcond = '0');
create aggregate dbo.count_big(anyelement) (sfunc = int8inc_any, stype = bigint, initcond = '0');
create aggregate dbo.sum(integer) (sfunc = int4pl, stype = integer);
create function dbo.__sum_int2(integer, smallint) returns integer language sql immutable
  as 'select case when $2 is null then $1 else coalesce($1, 0) + $2 end';
create aggregate dbo.sum(smallint) (sfunc = dbo.__sum_int2, stype = integer);
create function dbo.__avg_int_final(bigint[]) returns integer language sql immutable
  as 'select case when $1[1] = 0 then null else ($1[2] / $1[1])::integer end';
create aggregate dbo.avg(integer) (sfunc = int4_avg_accum, stype = bigint[], finalfunc = dbo.__avg_int_final, initcond = '{0,0}');
create aggregate dbo.avg(smallint) (sfunc = int2_avg_accum, stype = bigint[], finalfunc = dbo.__avg_int_final, initcond = '{0,0}');
create aggregate dbo.sum(bigint) (sfunc = int8pl, stype = bigint);
create function dbo.__avg_big_sf(bigint[], bigint) returns bigint[] language sql immutable
  as 'select case when $2 is null then $1 else array[$1[1] + 1, $1[2] + $2] end';
create function dbo.__avg_big_final(bigint[]) returns bigint language sql immutable
  as 'select case when $1[1] = 0 then null else $1[2] / $1[1] end';
create aggregate dbo.avg(bigint) (sfunc = dbo.__avg_big_sf, stype = bigint[], finalfunc = dbo.__avg_big_final, initcond = '{0,0}');

-- bit columns are boolean here; T-SQL compares them with 1 and 0
create function dbo.__booleq(boolean, integer) returns boolean language sql immutable as 'select $1 = ($2 <> 0)';
create function dbo.__boolne(boolean, integer) returns boolean language sql immutable as 'select $1 <> ($2 <> 0)';
create function dbo.__intbooleq(integer, boolean) returns boolean language sql immutable as 'select ($1 <> 0) = $2';
create function dbo.__intboolne(integer, boolean) returns boolean language sql immutable as 'select ($1 <> 0) <> $2';
create operator dbo.= (leftarg = boolean, rightarg = integer, function = dbo.__booleq, commutator = operator(dbo.=));
create operator dbo.<> (leftarg = boolean, rightarg = integer, function = dbo.__boolne, commutator = operator(dbo.<>));
create operator dbo.= (leftarg = integer, rightarg = boolean, function = dbo.__intbooleq, commutator = operator(dbo.=));
create operator dbo.<> (leftarg = integer, rightarg = boolean, function = dbo.__intboolne, commutator = operator(dbo.<>));
-- and assign 1 and 0 to them (SQL Server converts int to bit on assignment)
update pg_catalog.pg_cast set castcontext = 'a' where castsource = 'integer'::regtype and casttarget = 'boolean'::regtype;
-- string concatenation with +
create operator dbo.+ (leftarg = text, rightarg = text, function = textcat);

-- functions
create function dbo.getdate() returns timestamp(3) language sql stable as 'select localtimestamp(3)';
create function dbo.getutcdate() returns timestamp(3) language sql stable as 'select (now() at time zone ''utc'')::timestamp(3)';
create function dbo.sysdatetime() returns timestamp language sql stable as 'select localtimestamp';
create function dbo.newid() returns uuid language sql volatile as 'select gen_random_uuid()';
create function dbo.scope_identity() returns bigint language plpgsql volatile as
  'begin return lastval(); exception when others then return null; end';
create function dbo.len(text) returns integer language sql immutable as 'select length(rtrim($1))';
create function dbo.datalength(text) returns integer language sql immutable as 'select octet_length($1)';
create function dbo.datalength(bytea) returns integer language sql immutable as 'select length($1)';
create function dbo.charindex(text, text) returns integer language sql immutable as 'select strpos(lower($2), lower($1))';
create function dbo.charindex(text, text, integer) returns integer language sql immutable as
  'select case when strpos(lower(substr($2, greatest($3, 1))), lower($1)) = 0 then 0
               else strpos(lower(substr($2, greatest($3, 1))), lower($1)) + greatest($3, 1) - 1 end';
create function dbo.replicate(text, integer) returns text language sql immutable as 'select repeat($1, $2)';
create function dbo.space(integer) returns text language sql immutable as 'select repeat('' '', $1)';
create function dbo.stuff(text, integer, integer, text) returns text language sql immutable as
  'select overlay($1 placing $4 from $2 for $3)';
create function dbo.year(timestamp) returns integer language sql immutable as 'select extract(year from $1)::integer';
create function dbo.month(timestamp) returns integer language sql immutable as 'select extract(month from $1)::integer';
create function dbo.day(timestamp) returns integer language sql immutable as 'select extract(day from $1)::integer';
create function dbo.isnumeric(text) returns integer language sql immutable as
  'select case when $1 ~ ''^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$'' then 1 else 0 end';
create function dbo.square(double precision) returns double precision language sql immutable as 'select $1 * $1';
create function dbo.error_message() returns text language sql stable as 'select current_setting(''tds.error_message'', true)';
create function dbo.error_number() returns integer language sql stable as 'select nullif(current_setting(''tds.error_number'', true), '''')::integer';

-- DATEPART/DATEADD/DATEDIFF: the stand-in passes the keyword argument as a string
create function dbo.__datepart_unit(text) returns text language sql immutable as $$
  select case lower($1)
    when 'yy' then 'year' when 'yyyy' then 'year' when 'year' then 'year'
    when 'qq' then 'quarter' when 'q' then 'quarter' when 'quarter' then 'quarter'
    when 'mm' then 'month' when 'm' then 'month' when 'month' then 'month'
    when 'dy' then 'dayofyear' when 'y' then 'dayofyear' when 'dayofyear' then 'dayofyear'
    when 'dd' then 'day' when 'd' then 'day' when 'day' then 'day'
    when 'wk' then 'week' when 'ww' then 'week' when 'week' then 'week'
    when 'dw' then 'weekday' when 'w' then 'weekday' when 'weekday' then 'weekday'
    when 'hh' then 'hour' when 'hour' then 'hour'
    when 'mi' then 'minute' when 'n' then 'minute' when 'minute' then 'minute'
    when 'ss' then 'second' when 's' then 'second' when 'second' then 'second'
    when 'ms' then 'millisecond' when 'millisecond' then 'millisecond'
    when 'mcs' then 'microsecond' when 'microsecond' then 'microsecond'
    when 'isowk' then 'isoweek' when 'isoww' then 'isoweek' when 'iso_week' then 'isoweek'
    else lower($1) end $$;
-- DATEFIRST is 7 (Sunday = 1) as on an English SQL Server; week numbers count from the week of 1 January
create function dbo.datepart(text, timestamp) returns integer language sql immutable as $$
  select case dbo.__datepart_unit($1)
    when 'year' then extract(year from $2)::integer
    when 'quarter' then extract(quarter from $2)::integer
    when 'month' then extract(month from $2)::integer
    when 'dayofyear' then extract(doy from $2)::integer
    when 'day' then extract(day from $2)::integer
    when 'week' then ((extract(doy from $2)::integer + extract(dow from date_trunc('year', $2))::integer - 1) / 7) + 1
    when 'weekday' then extract(dow from $2)::integer + 1
    when 'hour' then extract(hour from $2)::integer
    when 'minute' then extract(minute from $2)::integer
    when 'second' then floor(extract(second from $2))::integer
    when 'millisecond' then (floor(extract(milliseconds from $2))::integer % 1000)
    when 'microsecond' then (floor(extract(microseconds from $2))::integer % 1000000)
    when 'isoweek' then extract(week from $2)::integer
    end $$;
create function dbo.dateadd(text, double precision, timestamp) returns timestamp language sql immutable as $$
  select case dbo.__datepart_unit($1)
    when 'year' then $3 + make_interval(years => trunc($2)::integer)
    when 'quarter' then $3 + make_interval(months => 3 * trunc($2)::integer)
    when 'month' then $3 + make_interval(months => trunc($2)::integer)
    when 'dayofyear' then $3 + make_interval(days => trunc($2)::integer)
    when 'day' then $3 + make_interval(days => trunc($2)::integer)
    when 'weekday' then $3 + make_interval(days => trunc($2)::integer)
    when 'week' then $3 + make_interval(weeks => trunc($2)::integer)
    when 'hour' then $3 + make_interval(hours => trunc($2)::integer)
    when 'minute' then $3 + make_interval(mins => trunc($2)::integer)
    when 'second' then $3 + make_interval(secs => trunc($2))
    when 'millisecond' then $3 + make_interval(secs => trunc($2) / 1000)
    when 'microsecond' then $3 + make_interval(secs => trunc($2) / 1000000)
    end $$;
-- DATEDIFF counts the boundaries crossed between the two values
create function dbo.datediff(text, timestamp, timestamp) returns integer language sql immutable as $$
  select case dbo.__datepart_unit($1)
    when 'year' then (extract(year from $3) - extract(year from $2))::integer
    when 'quarter' then ((extract(year from $3) - extract(year from $2)) * 4 + extract(quarter from $3) - extract(quarter from $2))::integer
    when 'month' then ((extract(year from $3) - extract(year from $2)) * 12 + extract(month from $3) - extract(month from $2))::integer
    when 'day' then ($3::date - $2::date)
    when 'dayofyear' then ($3::date - $2::date)
    when 'weekday' then ($3::date - $2::date)
    when 'week' then (($3::date - extract(dow from $3)::integer) - ($2::date - extract(dow from $2)::integer)) / 7
    when 'hour' then (extract(epoch from date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)::integer
    when 'minute' then (extract(epoch from date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)::integer
    when 'second' then (extract(epoch from date_trunc('second', $3) - date_trunc('second', $2)))::integer
    when 'millisecond' then (extract(epoch from date_trunc('milliseconds', $3) - date_trunc('milliseconds', $2)) * 1000)::integer
    end $$;
-- CONVERT(varchar, date, style) for the styles that format dates
create function dbo.__convert_style(timestamp, integer) returns text language sql immutable as $$
  select case $2
    when 101 then to_char($1, 'MM/DD/YYYY') when 103 then to_char($1, 'DD/MM/YYYY')
    when 104 then to_char($1, 'DD.MM.YYYY') when 108 then to_char($1, 'HH24:MI:SS')
    when 112 then to_char($1, 'YYYYMMDD') when 114 then to_char($1, 'HH24:MI:SS:MS')
    when 120 then to_char($1, 'YYYY-MM-DD HH24:MI:SS') when 121 then to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS')
    when 126 then to_char($1, 'YYYY-MM-DD"T"HH24:MI:SS.MS') when 23 then to_char($1, 'YYYY-MM-DD')
    when 102 then to_char($1, 'YYYY.MM.DD') when 111 then to_char($1, 'YYYY/MM/DD')
    else $1::text end $$;
create function dbo.__convert_style(text, integer) returns text language sql immutable as 'select $1';
