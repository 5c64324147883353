# make test: builds the library, its tests, the example and the user32 stand-in, then runs the
# tests under Xvfb with Mono. make example: builds, then starts the example.
CONFIGURATION = Debug
TESTS = tests/bin/$(CONFIGURATION)/net48
EXAMPLE = example/bin/$(CONFIGURATION)/net48
NUNIT = $(or $(NUGET_PACKAGES),$(HOME)/.nuget/packages)/nunit.consolerunner/3.16.3/tools/nunit3-console.exe

.PHONY: build test example

build:
	dotnet build tests -c $(CONFIGURATION)
	dotnet build example -c $(CONFIGURATION)
	for dir in $(TESTS) $(EXAMPLE); do \
		gcc -shared -fPIC -Wall -o $$dir/libuser32.dll.so stubs/user32/user32.c -lX11 -lgdiplus || exit 1; \
	done

test: build
	xvfb-run -a mono $(NUNIT) $(TESTS)/ALLATRO.OA.Assistant.Widgets.Tests.dll --noresult

example: build
	mono $(EXAMPLE)/Example.exe
