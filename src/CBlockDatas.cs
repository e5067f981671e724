/*
 * Groups board blocks parsed from XML by load type, then splits the main blocks into four lines
 * and records the City and Island blocks on each. Nothing is filled until the loader runs the
 * callback that load registers.
 */
using System.Collections.Generic;

using MarbleGameServer.ReferenceData;


public class CBlockDatas {

    public CBlockDatas(string resource_name)
    {
        this.ref_blocks = new Dictionary<LOAD_TYPE, List<RefBlock>>();

        this.resource_name = resource_name;
        this.city_count_of_line = new List<byte>();
        this.cities_of_line = new List<List<RefBlock>>();
    }

    public Dictionary<LOAD_TYPE, List<RefBlock>> ref_blocks { get; private set; }
    public string resource_name { get; private set; }
    public List<byte> city_count_of_line { get; private set; }
    public List<List<RefBlock>> cities_of_line { get; private set; }

    public void load(CReferenceLoader loader, string tagname)
    {
        // Parsing is deferred: this lambda runs only when the loader passes in the text for
        // tagname.
        loader.add_func(tagname, (string text) =>
        {
            CSingleton<CMirotraXmlReader>.Instance.read_from_xml(text, tagname, (Dictionary<string, string> param) =>
            {
                RefBlock data = new RefBlock(param);
                if (!this.ref_blocks.ContainsKey(data.type)) {
                    this.ref_blocks.Add(data.type, new List<RefBlock>());
                }
                this.ref_blocks[data.type].Add(data);
            });


            // This lookup throws if no main blocks were parsed. With 40 main blocks, each line
            // holds 40 / 4 = 10, and each block computes its line index from that.
            List<RefBlock> cities = this.ref_blocks[LOAD_TYPE.main];
            byte city_count_of_line = (byte)(cities.Count / 4);
            cities.ForEach(obj => obj.calc_line_index(city_count_of_line));

            int line_index = 0;
            while (line_index < 4) {
                // Only City and Island blocks are kept, so a line's recorded count can fall below
                // the per-line total.
                List<RefBlock> cities_in_line = cities.FindAll(new System.Predicate<RefBlock>((RefBlock data) => {
                    return data.line_index == line_index && (data.feature_type == FEATURE.City || data.feature_type == FEATURE.Island);
                }));
                this.cities_of_line.Add(cities_in_line);
                this.city_count_of_line.Add((byte)cities_in_line.Count);
                line_index++;
            }
        });
    }
}
