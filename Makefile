# Builds the stand-ins, both component builds, OfficeAdapter, the example and the tests;
# `make test` then runs every test suite under Mono and Xvfb.
CONFIG ?= Release
NUGET := $(shell dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
XUNIT = $(NUGET)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
SUITES = OfficeAdapter.Tests ListLabel.Tests ListLabelUnicode.Tests
RESULTS = tests/results

.PHONY: build test clean

build:
	$(MAKE) -C stubs/engine
	dotnet build evrilix.slnx -c $(CONFIG)

test: build
	mkdir -p $(RESULTS)
	xvfb-run -a mono $(XUNIT) $(foreach s,$(SUITES),tests/$(s)/bin/$(CONFIG)/net48/$(s).dll) -noshadow -xml $(RESULTS)/results.xml

clean:
	$(MAKE) -C stubs/engine clean
	dotnet clean evrilix.slnx -c $(CONFIG)
	rm -rf $(RESULTS)
