// Stand-in for the competition data feed, the live feed and the video and news feeds: every
// answer is computed from the data file by the request's path and query. Unknown clients,
// competitions, teams and matches answer null (404).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace MiveTra.FeedServer
{
    public class Answer
    {
        public byte[] Body;
        public string ContentType;
    }

    public class Feed
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        static readonly string[] BoxscoreFields = { "playerName", "shirtNumber", "sMinutes", "sPoints", "sFieldGoalsMade", "sFieldGoalsAttempted", "sFieldGoalsPercentage", "sReboundsTotal", "sAssists", "sSteals", "sBlocks", "sTurnovers" };
        static readonly string[] CompareFields = { "sPoints", "sFieldGoalsPercentage", "sThreePointersPercentage", "sFreeThrowsPercentage", "sReboundsTotal", "sAssists", "sSteals", "sBlocks", "sTurnovers" };
        static readonly string[] LeaderFields = { "sPoints", "sReboundsTotal", "sAssists", "sSteals", "sBlocks", "sFieldGoalsPercentage", "sMinutes" };
        static readonly string[] MatchLeaderFields = { "sPoints", "sReboundsTotal", "sAssists" };
        static readonly string[] StandingFields = { "matchesPlayed", "matchesWon", "matchesLost", "pointsFor", "pointsAgainst", "points", "last5" };
        static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/x8AAwMCAO+ip1sAAAAASUVORK5CYII=");

        readonly JsonObject data;
        readonly string baseUrl;

        public Feed(string json, string baseUrl)
        {
            data = JsonNode.Parse(json).AsObject();
            this.baseUrl = baseUrl;
        }

        IEnumerable<JsonObject> All(string key) => data[key].AsArray().Select(n => n.AsObject());
        JsonObject Competition(int id) => All("competitions").FirstOrDefault(c => (int)c["competitionId"] == id);
        JsonObject Team(int id) => All("teams").FirstOrDefault(t => (int)t["teamId"] == id);
        JsonObject MatchById(int id) => All("matches").FirstOrDefault(m => (int)m["matchId"] == id);
        IEnumerable<JsonObject> Players(int teamId) => All("players").Where(p => (int)p["teamId"] == teamId);
        IEnumerable<JsonObject> MatchesOf(JsonObject comp) => All("matches").Where(m => (int)m["competitionId"] == (int)comp["competitionId"]);
        static string S(JsonNode n) => n == null ? null : (string)n;
        static bool Played(JsonObject m) => m["lines"] != null;
        static int? TeamOf(JsonObject m, string side) => m[side] == null ? (int?)null : (int)m[side];

        /// <summary>
        /// Answers one request, or null for a path or an id the feed does not know.
        /// </summary>
        public Answer Handle(string path, NameValueCollection query)
        {
            var parts = path.Trim('/').Split('/');
            switch (parts[0])
            {
                case "api": return Json(Api(parts.Skip(1).ToArray(), query));
                case "live": return Json(Live(parts.Skip(1).ToArray()));
                case "videos.xml": return Xml(Videos(query["channel_id"]));
                case "news.xml": return Xml(News());
                case "images": return new Answer { Body = BlankPng, ContentType = "image/png" };
                default: return null;
            }
        }

        static Answer Json(JsonNode node) => node == null ? null : new Answer { Body = Encoding.UTF8.GetBytes(node.ToJsonString()), ContentType = "application/json" };

        static Answer Xml(XDocument doc) => doc == null ? null : new Answer { Body = Encoding.UTF8.GetBytes(doc.Declaration + doc.ToString()), ContentType = "application/xml" };

        JsonNode Api(string[] parts, NameValueCollection q)
        {
            if (parts.Length < 2 || parts[0] != S(data["clientCode"])) return null;
            var rest = parts.Skip(1).ToArray();
            var comp = Competition((int)data["defaultCompetition"]);
            if (rest[0] == "competition")
            {
                if (rest.Length < 3 || !int.TryParse(rest[1], out var compId) || (comp = Competition(compId)) == null) return null;
                rest = rest.Skip(2).ToArray();
            }
            switch (rest[0])
            {
                case "schedule": return Schedule(comp, q);
                case "standings": return Standings(comp, q);
                case "teams": return TeamsOf(comp);
                case "leaders": return Leaders(comp);
                case "team" when rest.Length == 3 && rest[2] == "roster" && int.TryParse(rest[1], out var teamId):
                    return Roster(teamId);
                case "match" when rest.Length == 3 && int.TryParse(rest[1], out var matchId):
                    var match = MatchById(matchId);
                    if (match == null) return null;
                    switch (rest[2])
                    {
                        case "summary": return Summary(match);
                        case "boxscore": return Boxscore(match);
                        case "playbyplay": return new JsonObject { ["playbyplaydata"] = match["plays"]?.DeepClone() ?? new JsonArray() };
                        case "preview": return Preview(match);
                    }
                    return null;
            }
            return null;
        }

        /// <summary>
        /// The asked phase, match type and pool; one not asked, or one the competition does not
        /// have, is the competition's current one.
        /// </summary>
        static (string phase, string matchType, string pool) Selection(JsonObject comp, NameValueCollection q)
        {
            var current = comp["current"];
            string Pick(string key, IEnumerable<JsonNode> known, JsonNode now) => known.Select(S).Contains(q[key]) ? q[key] : S(now);
            return (Pick("phaseName", comp["phases"].AsArray(), current["phase"]),
                Pick("matchType", comp["matchTypes"].AsArray().Select(m => m["matchType"]), current["matchType"]),
                Pick("poolNumber", comp["pools"].AsArray().Select(p => p["poolId"]), current["pool"]));
        }

        JsonObject FilterLists() => new JsonObject
        {
            ["competitions"] = new JsonArray(All("competitions").Select(c => (JsonNode)new JsonObject { ["competitionId"] = (int)c["competitionId"], ["name"] = S(c["name"]) }).ToArray())
        };

        void AddFilters(JsonObject answer, JsonObject comp, string phase, string matchType, string pool)
        {
            answer["competitionId"] = ((int)comp["competitionId"]).ToString(Invariant);
            answer["current_phaseName"] = phase;
            answer["current_matchType"] = matchType;
            answer["current_poolNumber"] = pool;
            answer["poolDetails"] = new JsonArray(comp["pools"].AsArray().Select(p => (JsonNode)new JsonObject { ["poolId"] = S(p["poolId"]), ["name"] = S(p["name"]) }).ToArray());
            answer["phases"] = new JsonArray(comp["phases"].AsArray().Select(p => (JsonNode)new JsonObject { ["name"] = S(p) }).ToArray());
            answer["matchTypes"] = comp["matchTypes"].DeepClone();
            answer["FilterLists"] = FilterLists();
        }

        JsonObject Images(string code) => new JsonObject { ["logo"] = new JsonObject { ["T1"] = new JsonObject { ["url"] = baseUrl + "images/" + code + ".png" } } };

        static int Points(JsonNode line) => 2 * ((int)line["fgm"] - (int)line["tpm"]) + 3 * (int)line["tpm"] + (int)line["ftm"];

        int Score(JsonObject m, int teamId) => LinesOf(m, teamId).Sum(Points);

        JsonObject CompetitorOf(JsonObject m, int? teamId, bool home)
        {
            var team = teamId.HasValue ? Team(teamId.Value) : null;
            if (team == null)
                return new JsonObject { ["teamId"] = 0, ["clubId"] = 0, ["teamName"] = "", ["clubName"] = "", ["teamCode"] = "", ["isHomeCompetitor"] = home ? 1 : 0, ["scoreString"] = "" };
            return new JsonObject
            {
                ["teamId"] = teamId.Value,
                ["clubId"] = teamId.Value,
                ["teamName"] = S(team["teamName"]),
                ["clubName"] = S(team["teamName"]),
                ["teamCode"] = S(team["teamCode"]),
                ["isHomeCompetitor"] = home ? 1 : 0,
                ["scoreString"] = S(m["status"]) == "COMPLETE" ? Score(m, teamId.Value).ToString(Invariant) : "",
                ["images"] = Images(S(team["teamCode"]))
            };
        }

        /// <summary>
        /// A match as the schedule lists it; a BYE has its one team only.
        /// </summary>
        JsonObject MatchJson(JsonObject m)
        {
            var competitors = new JsonArray { CompetitorOf(m, TeamOf(m, "home"), true) };
            if (S(m["status"]) != "BYE") competitors.Add(CompetitorOf(m, TeamOf(m, "away"), false));
            return new JsonObject
            {
                ["matchId"] = (int)m["matchId"],
                ["matchStatus"] = S(m["status"]),
                ["matchTime"] = S(m["date"]) + " " + S(m["time"]),
                ["venueName"] = S(m["venue"]),
                ["competitors"] = competitors
            };
        }

        JsonNode Schedule(JsonObject comp, NameValueCollection q)
        {
            var current = comp["current"];
            var (phase, matchType, pool) = Selection(comp, q);
            var filtered = MatchesOf(comp).Where(m => S(m["phase"]) == phase && S(m["matchType"]) == matchType && S(m["pool"]) == pool).ToList();
            // The rounds this selection plays in. With none of them asked for (the app sends "0"
            // after a filter change), the current round if it is one of them, else the first.
            var rounds = comp["rounds"].AsArray().Where(r => filtered.Any(m => S(m["round"]) == S(r["number"]))).ToList();
            var numbers = rounds.Select(r => S(r["number"])).ToList();
            var round = numbers.Contains(q["roundNumber"]) ? q["roundNumber"]
                : numbers.Contains(S(current["round"])) ? S(current["round"])
                : numbers.FirstOrDefault() ?? S(current["round"]);
            var selection = filtered.Where(m => S(m["round"]) == round).ToList();
            // One date of the selection is shown: the asked one where the selection has it, else
            // its first.
            var dates = selection.Select(m => S(m["date"])).Distinct().OrderBy(d => d).ToList();
            var date = dates.Contains(q["dateFilter"]) ? q["dateFilter"] : dates.FirstOrDefault() ?? "";
            var answer = new JsonObject
            {
                ["current_roundNumber"] = round,
                ["roundDetails"] = new JsonArray(rounds.Select(r => r.DeepClone()).ToArray()),
                ["dates"] = new JsonArray(dates.Select(d => (JsonNode)d).ToArray()),
                ["dateFilter"] = date,
                ["matches"] = new JsonArray(selection.Where(m => S(m["date"]) == date).Select(m => (JsonNode)MatchJson(m)).ToArray())
            };
            AddFilters(answer, comp, phase, matchType, pool);
            return answer;
        }

        /// <summary>
        /// The table of a phase, match type and pool from its completed matches: two points a win,
        /// one a loss, ordered by points, then difference, then points scored; last5 is newest first.
        /// </summary>
        JsonNode Standings(JsonObject comp, NameValueCollection q)
        {
            var (phase, matchType, pool) = Selection(comp, q);
            var poolNode = comp["pools"].AsArray().FirstOrDefault(p => S(p["poolId"]) == pool);
            var teamIds = poolNode == null ? new int[0] : poolNode["teams"].AsArray().Select(t => (int)t).ToArray();
            var played = MatchesOf(comp).Where(m => S(m["status"]) == "COMPLETE" && S(m["phase"]) == phase && S(m["pool"]) == pool && S(m["matchType"]) == matchType).OrderByDescending(m => S(m["date"])).ToList();
            var rows = teamIds.Select(id =>
            {
                var games = played.Where(m => TeamOf(m, "home") == id || TeamOf(m, "away") == id).ToList();
                int Against(JsonObject m) => Score(m, TeamOf(m, "home") == id ? TeamOf(m, "away").Value : TeamOf(m, "home").Value);
                var scored = games.Sum(m => Score(m, id));
                var conceded = games.Sum(Against);
                var results = games.Select(m => Score(m, id) > Against(m) ? "W" : "L").ToList();
                var won = results.Count(r => r == "W");
                var team = Team(id);
                return new JsonObject
                {
                    ["teamId"] = id,
                    ["teamNameInternational"] = S(team["teamName"]),
                    ["images"] = Images(S(team["teamCode"])),
                    ["matchesPlayed"] = games.Count,
                    ["matchesWon"] = won,
                    ["matchesLost"] = games.Count - won,
                    ["pointsFor"] = scored,
                    ["pointsAgainst"] = conceded,
                    ["points"] = 2 * won + (games.Count - won),
                    ["last5"] = string.Join("", results.Take(5))
                };
            }).OrderByDescending(r => (int)r["points"]).ThenByDescending(r => (int)r["pointsFor"] - (int)r["pointsAgainst"]).ThenByDescending(r => (int)r["pointsFor"]).ToList();
            var answer = new JsonObject
            {
                ["standings"] = new JsonArray(rows.Select(r => (JsonNode)r).ToArray()),
                ["fieldOrder"] = new JsonArray(StandingFields.Select(f => (JsonNode)f).ToArray())
            };
            AddFilters(answer, comp, phase, matchType, pool);
            return answer;
        }

        JsonObject TeamJson(int id)
        {
            var team = Team(id);
            return new JsonObject { ["teamId"] = id, ["teamName"] = S(team["teamName"]), ["teamCode"] = S(team["teamCode"]), ["images"] = Images(S(team["teamCode"])) };
        }

        JsonNode TeamsOf(JsonObject comp) => new JsonObject
        {
            ["competitionId"] = ((int)comp["competitionId"]).ToString(Invariant),
            ["teams"] = new JsonArray(comp["teams"].AsArray().Select(t => (JsonNode)TeamJson((int)t)).ToArray()),
            ["FilterLists"] = FilterLists()
        };

        JsonNode Roster(int teamId)
        {
            if (Team(teamId) == null) return null;
            return new JsonObject
            {
                ["team"] = TeamJson(teamId),
                ["players"] = new JsonArray(Players(teamId).Select(p => (JsonNode)new JsonObject
                {
                    ["personId"] = (int)p["personId"],
                    ["playerName"] = S(p["playerName"]),
                    ["shirtNumber"] = S(p["shirtNumber"]),
                    ["playingPosition"] = S(p["playingPosition"])
                }).ToArray())
            };
        }

        static int Seconds(JsonNode line)
        {
            var parts = S(line["minutes"]).Split(':');
            return int.Parse(parts[0], Invariant) * 60 + int.Parse(parts[1], Invariant);
        }

        /// <summary>
        /// One statistic summed over lines: counts as numbers, percentages as the fraction made of
        /// attempted, minutes as total seconds.
        /// </summary>
        static double Stat(IEnumerable<JsonNode> lines, string field)
        {
            var all = lines.ToList();
            double Sum(string key) => all.Sum(l => (int)l[key]);
            double Ratio(double made, double tried) => tried == 0 ? 0 : Math.Round(made / tried, 3);
            switch (field)
            {
                case "sPoints": return all.Sum(Points);
                case "sFieldGoalsMade": return Sum("fgm");
                case "sFieldGoalsAttempted": return Sum("fga");
                case "sFieldGoalsPercentage": return Ratio(Sum("fgm"), Sum("fga"));
                case "sTwoPointersPercentage": return Ratio(Sum("fgm") - Sum("tpm"), Sum("fga") - Sum("tpa"));
                case "sThreePointersPercentage": return Ratio(Sum("tpm"), Sum("tpa"));
                case "sFreeThrowsPercentage": return Ratio(Sum("ftm"), Sum("fta"));
                case "sReboundsTotal": return Sum("reb");
                case "sAssists": return Sum("ast");
                case "sSteals": return Sum("stl");
                case "sBlocks": return Sum("blk");
                case "sTurnovers": return Sum("tov");
                case "sMinutes": return all.Sum(Seconds);
                default: throw new ArgumentException(field);
            }
        }

        /// <summary>
        /// A leader value as the feed writes it: minutes as "M.SS", others as plain numbers.
        /// </summary>
        static string Value(string field, double value) => field == "sMinutes"
            ? ((int)value / 60).ToString(Invariant) + "." + ((int)value % 60).ToString("00", Invariant)
            : value.ToString(Invariant);

        IEnumerable<JsonNode> LinesOf(JsonObject m, int teamId) => (IEnumerable<JsonNode>)m["lines"]?[teamId.ToString(Invariant)]?.AsArray() ?? Enumerable.Empty<JsonNode>();

        /// <summary>
        /// The players of the teams with their statistic over the given matches, highest first.
        /// </summary>
        JsonArray LeaderList(IEnumerable<int> teamIds, IEnumerable<JsonObject> matches, string field)
        {
            var list = matches.ToList();
            var rows = teamIds.SelectMany(t => Players(t).Select(p =>
            {
                var lines = list.SelectMany(m => LinesOf(m, t)).Where(l => (int)l["personId"] == (int)p["personId"]);
                return new { p, team = S(Team(t)["teamName"]), value = Stat(lines, field) };
            })).OrderByDescending(r => r.value).ThenBy(r => S(r.p["playerName"]));
            return new JsonArray(rows.Select(r => (JsonNode)new JsonObject
            {
                ["value"] = Value(field, r.value),
                ["playerName"] = S(r.p["playerName"]),
                ["teamName"] = r.team
            }).ToArray());
        }

        JsonObject Common(JsonObject comp) => new JsonObject
        {
            ["CompDetails"] = new JsonObject { ["competitionName"] = S(comp["name"]), ["numberOfPeriods"] = (int)comp["numberOfPeriods"] }
        };

        JsonNode Leaders(JsonObject comp)
        {
            var completed = MatchesOf(comp).Where(m => S(m["status"]) == "COMPLETE").ToList();
            var teamIds = comp["teams"].AsArray().Select(t => (int)t).ToList();
            var leaders = new JsonObject();
            foreach (var field in LeaderFields) leaders[field] = LeaderList(teamIds, completed, field);
            return new JsonObject
            {
                ["fields"] = new JsonArray(LeaderFields.Select(f => (JsonNode)f).ToArray()),
                ["leaders"] = leaders,
                ["competitionId"] = ((int)comp["competitionId"]).ToString(Invariant),
                ["FilterLists"] = FilterLists(),
                ["common"] = Common(comp),
                ["config"] = new JsonObject { ["sport"] = "Basketball" }
            };
        }

        int[] Sides(JsonObject m) => new[] { TeamOf(m, "home"), TeamOf(m, "away") }.Where(t => t.HasValue && t.Value != 0).Select(t => t.Value).ToArray();

        JsonNode Summary(JsonObject m)
        {
            var comp = Competition((int)m["competitionId"]);
            var played = Played(m);
            var sides = Sides(m);
            JsonArray Periods(string side, int teamId)
            {
                var scores = m["periods"][side].AsArray().Select(s => (int)s).ToList();
                var list = new JsonArray(scores.Select((s, i) => (JsonNode)new JsonObject { ["periodName"] = i < (int)comp["numberOfPeriods"] ? (i + 1).ToString(Invariant) : "OT" + (i + 1 - (int)comp["numberOfPeriods"]), ["score"] = s }).ToArray());
                list.Add(new JsonObject { ["periodName"] = "T", ["score"] = Score(m, teamId) });
                return list;
            }
            JsonObject Totals(int teamId)
            {
                var totals = new JsonObject();
                foreach (var f in CompareFields) totals[f] = Stat(LinesOf(m, teamId), f);
                return totals;
            }
            return new JsonObject
            {
                ["periodbyperiod"] = played ? new JsonObject { ["homeperiods"] = Periods("home", sides[0]), ["awayperiods"] = Periods("away", sides[1]) } : null,
                ["common"] = Common(comp),
                ["leadersFieldOrder"] = new JsonArray((played ? MatchLeaderFields : new string[0]).Select(f => (JsonNode)f).ToArray()),
                ["leaderData"] = new JsonArray((played ? MatchLeaderFields : new string[0]).Select(f => (JsonNode)LeaderList(sides, new[] { m }, f)).ToArray()),
                ["compareFieldOrder"] = new JsonArray((played ? CompareFields : new string[0]).Select(f => (JsonNode)f).ToArray()),
                ["comparisonStats"] = new JsonArray((played ? sides : new int[0]).Select(t => (JsonNode)Totals(t)).ToArray())
            };
        }

        JsonNode Boxscore(JsonObject m)
        {
            JsonObject Row(IEnumerable<JsonNode> lines, JsonObject player)
            {
                var row = new JsonObject
                {
                    ["playerName"] = player == null ? "Totals" : S(player["playerName"]),
                    ["shirtNumber"] = player == null ? "" : S(player["shirtNumber"]),
                    ["playingPosition"] = player == null ? "" : S(player["playingPosition"]),
                    ["isStarter"] = player == null ? 0 : (int)player["isStarter"]
                };
                foreach (var f in BoxscoreFields.Skip(2))
                {
                    var value = Stat(lines, f);
                    row[f] = f == "sMinutes" ? Value(f, value).Replace(".", ":") : (JsonNode)value;
                }
                return row;
            }
            JsonArray PlayerRows(int teamId) => new JsonArray(Players(teamId)
                .Where(p => LinesOf(m, teamId).Any(l => (int)l["personId"] == (int)p["personId"]))
                .Select(p => (JsonNode)Row(LinesOf(m, teamId).Where(l => (int)l["personId"] == (int)p["personId"]), p)).ToArray());
            JsonArray TeamRows(int teamId) => Played(m) ? new JsonArray(Row(LinesOf(m, teamId), null)) : new JsonArray();
            var sides = Sides(m);
            var home = sides.Length > 0 ? sides[0] : 0;
            var away = sides.Length > 1 ? sides[1] : 0;
            return new JsonObject
            {
                ["fieldOrder"] = new JsonArray(BoxscoreFields.Select(f => (JsonNode)f).ToArray()),
                ["matchDetail"] = MatchJson(m),
                ["boxscore_hometeam"] = PlayerRows(home),
                ["boxscore_awayteam"] = PlayerRows(away),
                ["boxscoreteam_hometeam"] = TeamRows(home),
                ["boxscoreteam_awayteam"] = TeamRows(away)
            };
        }

        /// <summary>
        /// The match and both teams' leaders over the competition's completed matches.
        /// </summary>
        JsonNode Preview(JsonObject m)
        {
            var completed = MatchesOf(Competition((int)m["competitionId"])).Where(x => S(x["status"]) == "COMPLETE").ToList();
            var sides = Sides(m);
            return new JsonObject
            {
                ["matchDetail"] = MatchJson(m),
                ["leadersFieldOrder"] = new JsonArray(MatchLeaderFields.Select(f => (JsonNode)f).ToArray()),
                ["leaderData"] = new JsonArray(MatchLeaderFields.Select(f => (JsonNode)LeaderList(sides, completed, f)).ToArray())
            };
        }

        JsonNode Live(string[] parts)
        {
            if (parts.Length == 2 && parts[0] == "competition" && parts[1].EndsWith(".json") && int.TryParse(parts[1].Replace(".json", ""), out var compId))
            {
                var comp = Competition(compId);
                if (comp == null) return null;
                return new JsonArray(MatchesOf(comp).Select(m => (JsonNode)new JsonObject
                {
                    ["matchId"] = (int)m["matchId"],
                    ["matchStatus"] = S(m["status"]),
                    ["homescore"] = TeamOf(m, "home") is int h ? Score(m, h) : 0,
                    ["awayscore"] = TeamOf(m, "away") is int a ? Score(m, a) : 0
                }).ToArray());
            }
            if (parts.Length == 2 && parts[1] == "data.json" && int.TryParse(parts[0], out var matchId))
            {
                var m = MatchById(matchId);
                if (m?["live"] == null) return null;
                var sides = Sides(m);
                JsonObject TeamState(int teamId)
                {
                    var lines = LinesOf(m, teamId);
                    var stats = m["teamStats"][teamId.ToString(Invariant)];
                    return new JsonObject
                    {
                        ["name"] = S(Team(teamId)["teamName"]),
                        ["score"] = Score(m, teamId),
                        ["sFieldGoalsPercentage"] = Stat(lines, "sFieldGoalsPercentage"),
                        ["sTwoPointersPercentage"] = Stat(lines, "sTwoPointersPercentage"),
                        ["sThreePointersPercentage"] = Stat(lines, "sThreePointersPercentage"),
                        ["sPointsFromTurnovers"] = (int)stats["pointsFromTurnovers"],
                        ["sPointsInThePaint"] = (int)stats["pointsInThePaint"]
                    };
                }
                JsonArray PlayerStates(int teamId) => new JsonArray(Players(teamId).Select(p =>
                {
                    var lines = LinesOf(m, teamId).Where(l => (int)l["personId"] == (int)p["personId"]).ToList();
                    var state = new JsonObject { ["name"] = S(p["playerName"]), ["shirtNumber"] = int.Parse(S(p["shirtNumber"]), Invariant) };
                    foreach (var f in MatchLeaderFields.Concat(new[] { "sSteals", "sBlocks" })) state[f] = Stat(lines, f);
                    return (JsonNode)state;
                }).ToArray());
                return new JsonObject
                {
                    ["clock"] = S(m["live"]["clock"]),
                    ["period"] = (int)m["live"]["period"],
                    ["periodType"] = S(m["live"]["periodType"]),
                    ["tm"] = new JsonObject { ["1"] = TeamState(sides[0]), ["2"] = TeamState(sides[1]) },
                    ["pl"] = new JsonObject { ["1"] = PlayerStates(sides[0]), ["2"] = PlayerStates(sides[1]) }
                };
            }
            return null;
        }

        XDocument Videos(string channelId)
        {
            var channel = data["channel"];
            if (channelId != S(channel["id"])) return null;
            XNamespace atom = "http://www.w3.org/2005/Atom";
            XNamespace yt = "http://www.youtube.com/xml/schemas/2015";
            XNamespace media = "http://search.yahoo.com/mrss/";
            // Every video of the channel is listed, newest first, and the feed and its entries
            // carry no link, author or updated element. YouTube's own channel feed lists only the
            // latest 15 videos and has those elements.
            return new XDocument(new XDeclaration("1.0", "UTF-8", null),
                new XElement(atom + "feed",
                    new XAttribute(XNamespace.Xmlns + "yt", yt), new XAttribute(XNamespace.Xmlns + "media", media),
                    new XElement(atom + "title", S(channel["title"])),
                    new XElement(yt + "channelId", channelId),
                    channel["videos"].AsArray().OrderByDescending(v => S(v["published"])).Select(v => new XElement(atom + "entry",
                        new XElement(atom + "id", "yt:video:" + S(v["videoId"])),
                        new XElement(yt + "videoId", S(v["videoId"])),
                        new XElement(atom + "title", S(v["title"])),
                        new XElement(atom + "published", S(v["published"])),
                        new XElement(media + "group",
                            new XElement(media + "title", S(v["title"])),
                            new XElement(media + "thumbnail", new XAttribute("url", baseUrl + "images/" + S(v["videoId"]) + ".png"), new XAttribute("width", 480), new XAttribute("height", 360)),
                            new XElement(media + "description", S(v["description"])))))));
        }

        XDocument News()
        {
            return new XDocument(new XDeclaration("1.0", "UTF-8", null),
                new XElement("rss", new XAttribute("version", "2.0"),
                    new XElement("channel",
                        new XElement("title", "MiveTra News"),
                        new XElement("link", baseUrl),
                        new XElement("description", "News of the competitions"),
                        All("news").OrderByDescending(n => DateTimeOffset.Parse(S(n["pubDate"]), Invariant)).Select(n => new XElement("item",
                            new XElement("title", S(n["title"])),
                            new XElement("link", S(n["link"])),
                            new XElement("description", S(n["description"])),
                            new XElement("pubDate", S(n["pubDate"])),
                            n["image"] == null ? null : new XElement("enclosure", new XAttribute("url", S(n["image"])), new XAttribute("type", "image/jpeg"), new XAttribute("length", 0)))))));
        }
    }
}
